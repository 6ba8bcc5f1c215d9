/*
 * Adds two columns to the Settings table for a meet-management export option: a non-null boolean
 * flag and a nullable path. Up creates both columns, and Down drops the same two, so rolling back
 * loses any values stored in them. BuildTargetModel describes the whole model, covering both the
 * AskedQuestions and Settings tables, as it stands once Up has run. The class is bound to
 * SettingsDbContext, so only that context's migration history applies it, in the order set by its
 * migration id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.WpfCommon.Settings;

#nullable disable

namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.Settings
{
    /// <summary>
    /// The id in the Migration attribute sorts ahead of the id on WhatsNew2024, so this migration
    /// is applied first when both are pending.
    /// </summary>
    [DbContext(typeof(SettingsDbContext))]
    [Migration("20240318165735_MeetMgmtExport")]
    public class MeetMgmtExport : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down undoes Up by dropping both columns that Up adds, which discards any stored flag
            // or export path and returns Settings rows to the shape they had before Up ran.
            migrationBuilder.DropColumn(
                name: "EnableMeetMgmtExport",
                table: "Settings");

            migrationBuilder.DropColumn(
                name: "MeetMgmtExportPath",
                table: "Settings");
        }

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The bool maps to an INTEGER column. Because the column is non-null with a default of
            // false, every row already in Settings gets false (0) when it is added, so no existing
            // settings row has the export turned on.
            migrationBuilder.AddColumn<bool>(
                name: "EnableMeetMgmtExport",
                table: "Settings",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The path is nullable and has no default, so rows that existed before Up hold NULL
            // until a path is saved.
            migrationBuilder.AddColumn<string>(
                name: "MeetMgmtExportPath",
                table: "Settings",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core version the model was built against as a model annotation.
            // Warnings 612 and 618, which cover use of obsolete members, are switched off around
            // this whole block.
            modelBuilder.HasAnnotation("ProductVersion", "7.0.1");

            // Entities are configured by type-name string rather than by CLR type, so this model
            // does not reference the model classes and describes the schema as it was at this
            // migration.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.ClientShared.Models.ClientAskedQuestions", b =>
                {
                    // Id is the key declared below, and ValueGeneratedOnAdd lets the database
                    // assign it when a row is inserted.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Pairing ValueGeneratedOnAdd with HasDefaultValue lets the database supply
                    // the value: when the property on insert equals its CLR type's default, EF
                    // leaves the column out of the INSERT and the column default applies.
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

                    // For a bool? with default true, null is the value EF leaves out. A new row
                    // inserted with null therefore gets true, while an explicit false is written
                    // as false.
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

                    // These two flags have no default and no generated value, so a new row stores
                    // whatever the entity holds, which is NULL if unset.
                    b.Property<bool?>("HideWhatsNew_2022_0_0")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HideWhatsNew_2023_0_0")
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

            // ClientSettings maps to the Settings table that Up alters. The two properties added
            // by Up appear here with the same types, default and nullability as in Up.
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

                    // For string properties the CLR default is null. A row inserted with a null
                    // SelectedPrinter therefore gets the literal text "default" from the database.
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

                    // This is the same table name that Up and Down target.
                    b.ToTable("Settings");
                });
#pragma warning restore 612, 618
        }
    }
}
