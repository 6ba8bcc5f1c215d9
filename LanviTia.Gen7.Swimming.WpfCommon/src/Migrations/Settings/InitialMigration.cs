/*
 * Creates the SQLite schema that stores the client's persisted preferences in two single-purpose
 * tables, AskedQuestions for one-time prompts and flags, and Settings for display, printing and
 * connection options. Up builds both tables with column-level defaults, Down removes them again,
 * and BuildTargetModel describes the entity model these tables match. Entity Framework Core
 * compares that model with later model changes, so it must stay in step with what Up creates.
 */
using LanviTia.Gen7.Swimming.WpfCommon.Settings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.Settings
{
    /// <summary>
    /// Binds this migration to SettingsDbContext, so only that context's migration run picks it up;
    /// the Migration id string is what orders it against any later migrations.
    /// </summary>
    [DbContext(typeof(SettingsDbContext))]
    [Migration("20220124182017_InitialMigration")]
    public class InitialMigration : Migration
    {
        /// <summary>
        /// Applies the schema. The bool columns use SQLite INTEGER storage because SQLite has no
        /// boolean type, so false and true are stored as 0 and 1.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The HideWhatsNew_* columns are nullable with a default of true, except
            // HideWhatsNew_2022_0_0, which has no default and so stays null unless a value is
            // written.
            migrationBuilder.CreateTable(
                name: "AskedQuestions",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AcceptedEula = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    AcceptedPrivacyPolicy = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    AutoConnectTimer = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    HideWhatsNew_1_2_0 = table.Column<bool>(type: "INTEGER", nullable: true, defaultValue: true),
                    HideWhatsNew_1_3_0 = table.Column<bool>(type: "INTEGER", nullable: true, defaultValue: true),
                    HideWhatsNew_1_4_0 = table.Column<bool>(type: "INTEGER", nullable: true, defaultValue: true),
                    HideWhatsNew_1_6_0 = table.Column<bool>(type: "INTEGER", nullable: true, defaultValue: true),
                    HideWhatsNew_2022_0_0 = table.Column<bool>(type: "INTEGER", nullable: true),
                    LaunchDiving = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    PurchaseDiving = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    SignupForUpdate = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false)
                },
                constraints: table =>
                {
                    // Id is an autoincrement INTEGER primary key, so SQLite assigns increasing ids
                    // that are not reused after rows are deleted.
                    table.PrimaryKey("PK_AskedQuestions", x => x.Id);
                });

            // String defaults such as "Blue", "en", "default", "auto" and "Dark" are applied by
            // SQLite whenever an insert leaves those columns out. ManuallyAddedIpAddresses has no
            // default and starts as null.
            migrationBuilder.CreateTable(
                name: "Settings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Accent = table.Column<string>(type: "TEXT", nullable: true, defaultValue: "Blue"),
                    AutoPrintOnReset = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    Culture = table.Column<string>(type: "TEXT", nullable: true, defaultValue: "en"),
                    DisableClientMm = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    EnableAnimations = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: true),
                    HideVersionInTitle = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    LastCourseSelected = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0),
                    OnScreenLaneOrder = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0),
                    PaperSize = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0),
                    SelectedPrinter = table.Column<string>(type: "TEXT", nullable: true, defaultValue: "default"),
                    Server = table.Column<string>(type: "TEXT", nullable: true, defaultValue: "auto"),
                    ShowLengthsCompleted = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: true),
                    ShowPrintPreview = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: true),
                    ShowStartReaction = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: true),
                    Theme = table.Column<string>(type: "TEXT", nullable: true, defaultValue: "Dark"),
                    ManuallyAddedIpAddresses = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Like AskedQuestions, this table has no foreign keys, so its rows do not
                    // depend on the other table.
                    table.PrimaryKey("PK_Settings", x => x.Id);
                });
        }

        /// <summary>
        /// Reverts Up. Neither table references the other, so the order of the two drops does not
        /// matter.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "AskedQuestions");

            migrationBuilder.DropTable(
                name: "Settings");
        }

        /// <summary>
        /// Describes the model as it stands after this migration. The entity type names are given
        /// as strings, so renaming those classes does not change this model.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "5.0.11");

            // The entity type is mapped by name to the AskedQuestions table created in Up. Its
            // property settings must match that table's columns.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.ClientShared.Models.ClientAskedQuestions", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // ValueGeneratedOnAdd combined with HasDefaultValue makes EF Core omit the
                    // column from an INSERT when the property holds its CLR default. For these
                    // false-default flags, the stored result is the same either way.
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

                    // For a bool? property with a default of true, a null property value is left
                    // out of the INSERT, so SQLite stores true. An explicit false is sent and
                    // stored as 0, and an explicit true is stored as 1.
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

                    // Without ValueGeneratedOnAdd or a default, null is written as given. This is
                    // the only HideWhatsNew flag that can be stored as null through EF.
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

                    // Id is the key and is generated on add, so new entities should leave it at 0
                    // to let SQLite assign it.
                    b.HasKey("Id");

                    b.ToTable("AskedQuestions");
                });

            // The entity type is mapped by name to the Settings table. Its properties are listed
            // alphabetically, while Up lists ManuallyAddedIpAddresses last, and that list fixes
            // the physical column order.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.ClientShared.Models.ClientSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // For string properties with a default, a null value is treated as "not set"
                    // and omitted on insert. An Accent of null is therefore saved as "Blue".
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

                    // With a true default on a non-nullable bool, an entity holding false is
                    // indistinguishable from "not set". Inserting EnableAnimations = false stores
                    // true, and only a later update can persist false.
                    b.Property<bool>("EnableAnimations")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool>("HideVersionInTitle")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    // LastCourseSelected, OnScreenLaneOrder and PaperSize default to 0, which
                    // equals the int CLR default. Inserting 0 omits the column, and SQLite fills
                    // in the same 0.
                    b.Property<int>("LastCourseSelected")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    // There is no default here, so a null value is stored as null.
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

                    // An empty string is not the CLR default for string, so it is inserted as-is
                    // rather than replaced with "default". The same holds for Server and its
                    // "auto" default.
                    b.Property<string>("SelectedPrinter")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("default");

                    b.Property<string>("Server")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("auto");

                    // ShowLengthsCompleted, ShowPrintPreview and ShowStartReaction share the
                    // true-default behaviour of EnableAnimations: a false value on a new entity is
                    // saved as true.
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

                    // Id is the single key of this table, as it is for AskedQuestions.
                    b.HasKey("Id");

                    // The table name must match the name passed to CreateTable in Up and DropTable
                    // in Down, or EF Core would treat them as different tables.
                    b.ToTable("Settings");
                });
        }
    }
}
