/*
 * Adds one nullable column, HideWhatsNew_2024_0_0, to the AskedQuestions table, and Down removes
 * it again. BuildTargetModel restates the full model after Up: AskedQuestions now carries the new
 * column alongside the earlier HideWhatsNew flags, while the Settings entity is unchanged from the
 * model MeetMgmtExport leaves behind. The class is bound to SettingsDbContext, and its id sorts
 * after MeetMgmtExport's, so it runs only once that migration has been applied.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.WpfCommon.Settings;

#nullable disable

namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.Settings
{
    /// <summary>
    /// Both tables belong to SettingsDbContext, so this one migration history covers both the
    /// settings and the asked-question flags.
    /// </summary>
    [DbContext(typeof(SettingsDbContext))]
    [Migration("20240325221533_WhatsNew2024")]
    public class WhatsNew2024 : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored answer for the 2024 flag. Running Up again
            // adds the column back with NULL in every row.
            migrationBuilder.DropColumn(
                name: "HideWhatsNew_2024_0_0",
                table: "AskedQuestions");
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable with no default, so after Up every existing row holds NULL
            // for the flag rather than false. Those rows look the same as rows that never set it.
            migrationBuilder.AddColumn<bool>(
                name: "HideWhatsNew_2024_0_0",
                table: "AskedQuestions",
                type: "INTEGER",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // As in MeetMgmtExport's target model, the EF Core version is recorded, and
            // obsolete-member warnings 612 and 618 are switched off for this block.
            modelBuilder.HasAnnotation("ProductVersion", "7.0.1");

            // Configured by type-name string, this entity describes AskedQuestions as it stands
            // after Up, independent of the current ClientAskedQuestions class.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.ClientShared.Models.ClientAskedQuestions", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // With ValueGeneratedOnAdd and HasDefaultValue, EF omits the column from an
                    // INSERT when the value equals the CLR default, and the database default fills
                    // it instead.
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

                    b.Property<bool?>("HideInternetConnectionWarning")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    // On these bool? flags null is the omitted value, so inserting null yields
                    // true while an explicit false is stored as false.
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

                    // The 2022, 2023 and 2024 flags have no default, so they keep NULL on insert
                    // unless the entity sets them.
                    b.Property<bool?>("HideWhatsNew_2022_0_0")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HideWhatsNew_2023_0_0")
                        .HasColumnType("INTEGER");

                    // This has the same column type and nullability as the AddColumn in Up.
                    b.Property<bool?>("HideWhatsNew_2024_0_0")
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

                    b.HasKey("Id");

                    b.ToTable("AskedQuestions");
                });

            // The Settings entity matches MeetMgmtExport's target model, including
            // EnableMeetMgmtExport and MeetMgmtExportPath, because this migration does not touch
            // that table.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.WpfCommon.Models.ClientSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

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

                    b.Property<bool>("EnableMeetMgmtExport")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>("HideVersionInTitle")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    // LastCourseSelected, OnScreenLaneOrder and PaperSize are ints whose store
                    // default is 0. That equals int's CLR default, so leaving them unset on insert
                    // gives 0 either way.
                    b.Property<int>("LastCourseSelected")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.Property<string>("ManuallyAddedIpAddresses")
                        .HasColumnType("TEXT");

                    b.Property<string>("MeetMgmtExportPath")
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

                    // String defaults apply when the property is null on insert. For example, a
                    // row saved with a null Server gets "auto".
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

                    // The ClientSettings entity maps to Settings, with Id as its only key.
                    b.ToTable("Settings");
                });
#pragma warning restore 612, 618
        }
    }
}
