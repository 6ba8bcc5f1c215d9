/*
 * Adds the nullable HideWhatsNew_2026_0_0 column to the AskedQuestions table of the settings
 * database and drops it on rollback. Up and Down touch only that column. BuildTargetModel restates
 * the full model after this step: the AskedQuestions entity, now carrying hide flags for 2022
 * through 2026, and the Settings entity as before. Its id's timestamp sorts after
 * 20251118162912_WhatsNew2025, so EF Core applies it after that migration and reverts it before
 * that one.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.WpfCommon.Settings;


#nullable disable

namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.Settings
{
    /// <summary>
    /// The id must stay unique and keep its timestamp prefix, since EF Core records applied ids in
    /// its history table and compares them to decide which migrations still need to run.
    /// </summary>
    [DbContext(typeof(SettingsDbContext))]
    [Migration("20260330171125_WhatsNew2026")]
    public class WhatsNew2026 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable with no default: existing rows get null in the new column, a third state
            // besides true and false for any code reading it.
            migrationBuilder.AddColumn<bool>(
                name: "HideWhatsNew_2026_0_0",
                table: "AskedQuestions",
                type: "INTEGER",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removing the column loses every stored 2026 flag; after Down then Up, the column is
            // back but null in each row.
            migrationBuilder.DropColumn(
                name: "HideWhatsNew_2026_0_0",
                table: "AskedQuestions");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Marks the EF Core version that produced this model; no schema change follows from
            // it.
            _ = modelBuilder.HasAnnotation("ProductVersion", "9.0.8");

            // Named by a string rather than a type, so this model stays fixed even if the entity
            // class changes.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.WpfCommon.Models.ClientAskedQuestions", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // When a row is inserted with this property at false, EF Core omits it and the
                // database default false fills it, so the stored value is the same either way.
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

                // Older hide flags default to true; a row inserted with null stores true, because
                // null is the bool? CLR default and the database default takes its place.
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

                // Flags from 2022 on have no default; a new row holds what the code sets, null if
                // none.
                b.Property<bool?>("HideWhatsNew_2022_0_0")
                    .HasColumnType("INTEGER");

                b.Property<bool?>("HideWhatsNew_2023_0_0")
                    .HasColumnType("INTEGER");

                b.Property<bool?>("HideWhatsNew_2024_0_0")
                    .HasColumnType("INTEGER");

                b.Property<bool?>("HideWhatsNew_2025_0_0")
                    .HasColumnType("INTEGER");

                // Must match Up in name, column type and nullability so the recorded model agrees
                // with the schema this migration creates.
                b.Property<bool?>("HideWhatsNew_2026_0_0")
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

                // The table that Up and Down alter.
                b.ToTable("AskedQuestions");
            });

            // Settings is described exactly as in the WhatsNew2025 model; this step leaves that
            // table alone.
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

                // LastCourseSelected, OnScreenLaneOrder and PaperSize default to 0, also the int
                // CLR default, so new rows hold 0 whether or not the code sets them.
                b.Property<int>("LastCourseSelected")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER")
                    .HasDefaultValue(0);

                // No database default on these text columns, so they read back null until set.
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

                // SelectedPrinter and Server fall back to the literal strings default and auto
                // when the property is null on insert.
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

                // Maps the entity to Settings, which this migration does not alter.
                b.ToTable("Settings");
            });
        }
    }
}
