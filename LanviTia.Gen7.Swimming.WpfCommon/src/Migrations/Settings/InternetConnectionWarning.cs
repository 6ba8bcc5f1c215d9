/*
 * Adds a nullable boolean column, HideInternetConnectionWarning, to the AskedQuestions table, and
 * Down removes it again. Up and Down must name the same column and table so that applying and then
 * reverting this migration leaves the schema as it was. BuildTargetModel records the whole mapped
 * model as it stands once Up has run, covering both the AskedQuestions and Settings tables; Entity
 * Framework Core uses it as this migration's target model.
 */
using LanviTia.Gen7.Swimming.WpfCommon.Settings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.Settings
{
    /// <summary>
    /// The attributes tie this migration to SettingsDbContext and give the identifier Entity
    /// Framework Core uses to order migrations and record which ones are applied.
    /// </summary>
    [DbContext(typeof(SettingsDbContext))]
    [Migration("20220825201541_InternetConnectionWarning")]
    public class InternetConnectionWarning : Migration
    {
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any stored HideInternetConnectionWarning values, so
            // reverting and reapplying does not bring them back.
            migrationBuilder.DropColumn(
                name: "HideInternetConnectionWarning",
                table: "AskedQuestions");
        }

        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The column is nullable but declares a database default of false, matching the bool?
            // property with HasDefaultValue(false) in the target model below.
            migrationBuilder.AddColumn<bool>(
                name: "HideInternetConnectionWarning",
                table: "AskedQuestions",
                type: "INTEGER",
                nullable: true,
                defaultValue: false);
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the Entity Framework Core product version that the model snapshot was built
            // with.
            modelBuilder
                .HasAnnotation("ProductVersion", "5.0.17");

            // Entities are named by their full type name as a string, so the snapshot does not
            // depend on the current shape of the CLR class.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.ClientShared.Models.ClientAskedQuestions", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // ValueGeneratedOnAdd together with HasDefaultValue makes EF leave the
                    // property out of the INSERT when it holds the CLR default, so the database
                    // default applies; here both are false, so a new row stores false either way.
                    b.Property<bool>("AcceptedEula")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>("AcceptedPrivacyPolicy")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>("AutoConnectTimer")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    // The column added by Up; its type, nullability and default must agree with
                    // the AddColumn call.
                    b.Property<bool?>("HideInternetConnectionWarning")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    // Because null is the CLR default for bool?, a new row whose
                    // HideWhatsNew_1_2_0 is left null is inserted without that column and stored
                    // as true; only an explicit false is written as false.
                    b.Property<bool?>("HideWhatsNew_1_2_0")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool?>("HideWhatsNew_1_3_0")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool?>("HideWhatsNew_1_4_0")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool?>("HideWhatsNew_1_6_0")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    // With no default and no ValueGeneratedOnAdd, a null value is inserted as null
                    // rather than replaced by the database.
                    b.Property<bool?>("HideWhatsNew_2022_0_0")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("LaunchDiving")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>("PurchaseDiving")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>("SignupForUpdate")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    // Id is an int key with ValueGeneratedOnAdd, so the database assigns it when a
                    // row is inserted.
                    b.HasKey("Id");

                    b.ToTable("AskedQuestions");
                });

            // Up does not touch the Settings table, so this part of the model matches the state
            // before the migration.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.ClientShared.Models.ClientSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // A new settings row with Accent left null is inserted without the column, so
                    // the database stores "Blue"; the other string defaults below work the same
                    // way.
                    b.Property<string>("Accent")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("Blue");

                    b.Property<bool>("AutoPrintOnReset")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<string>("Culture")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("en");

                    b.Property<bool>("DisableClientMm")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>("EnableAnimations")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool>("HideVersionInTitle")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    // An int holding 0 equals the CLR default and is left out of the INSERT, so
                    // the database default of 0 is used; any nonzero value is written as given.
                    b.Property<int>("LastCourseSelected")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    // ManuallyAddedIpAddresses has no default, so a null value is stored as null.
                    b.Property<string>("ManuallyAddedIpAddresses")
                        .HasColumnType("TEXT");

                    b.Property<int>("OnScreenLaneOrder")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.Property<int>("PaperSize")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.Property<string>("SelectedPrinter")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("default");

                    b.Property<string>("Server")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("auto");

                    b.Property<bool>("ShowLengthsCompleted")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool>("ShowPrintPreview")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool>("ShowStartReaction")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<string>("Theme")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("Dark");

                    b.HasKey("Id");

                    b.ToTable("Settings");
                });
#pragma warning restore 612, 618
        }
    }
}
