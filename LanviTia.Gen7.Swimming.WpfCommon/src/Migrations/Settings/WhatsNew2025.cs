    /*
     * Adds a nullable HideWhatsNew_2025_0_0 column to the AskedQuestions table of the settings
     * database, and removes it again on rollback. Up and Down are exact opposites and touch only
     * that one column, so applying and reverting leaves the rest of both tables as it was.
     * BuildTargetModel changes nothing in the database: it records the whole entity model as it
     * stands once Up has run, for both the AskedQuestions and Settings tables. EF Core finds and
     * runs the migration through its attributes rather than by direct calls.
     */
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using LanviTia.Gen7.Swimming.WpfCommon.Settings;

    namespace LanviTia.Gen7.Swimming.WpfCommon.Migrations.Settings
    {
        /// <summary>
        /// DbContext binds the migration to SettingsDbContext's database, and EF Core sorts
        /// migrations by id, so the leading timestamp places this one before any id with a later
        /// timestamp.
        /// </summary>
        [DbContext(typeof(SettingsDbContext))]
        [Migration("20251118162912_WhatsNew2025")]
        public class WhatsNew2025 : Migration
        {
            /// <summary>
            /// Dropping the column discards every stored 2025 flag; running Up again brings the
            /// column back with null in every row.
            /// </summary>
            protected override void Down(MigrationBuilder migrationBuilder)
            {
                migrationBuilder.DropColumn(
                    name: "HideWhatsNew_2025_0_0",
                    table: "AskedQuestions");
            }

            /// <summary>
            /// Nullable with no default, so rows already in AskedQuestions get null rather than
            /// true or false; the bool is held in an INTEGER column.
            /// </summary>
            protected override void Up(MigrationBuilder migrationBuilder)
            {
                migrationBuilder.AddColumn<bool>(
                    name: "HideWhatsNew_2025_0_0",
                    table: "AskedQuestions",
                    type: "INTEGER",
                    nullable: true);
            }
            protected override void BuildTargetModel(ModelBuilder modelBuilder)
            {
                // Records the EF Core version the model was built with; it is metadata and adds no
                // column or table.
                _ = modelBuilder.HasAnnotation("ProductVersion", "9.0.8");

                // Entities are named by full type-name strings, not type references, so this
                // recorded model does not depend on the current shape of the model classes.
                modelBuilder.Entity("LanviTia.Gen7.Swimming.WpfCommon.Models.ClientAskedQuestions", b =>
                {
                    // Id is the key (see HasKey below); ValueGeneratedOnAdd lets the database
                    // assign it when a row is inserted.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // With ValueGeneratedOnAdd and HasDefaultValue, EF Core leaves a property out
                    // of the insert when it holds the CLR default, and the database default fills
                    // it; here that gives false.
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

                    // The 1.x hide flags are nullable but default to true: null is the CLR default
                    // for bool?, so a row inserted with null stores true.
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

                    // The year-based flags have no default and no generated value, so a new row
                    // keeps whatever the code sets, null if nothing; the 2025 column below has the
                    // same shape Up gives it.
                    b.Property<bool?>("HideWhatsNew_2022_0_0")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HideWhatsNew_2023_0_0")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("HideWhatsNew_2024_0_0")
                        .HasColumnType("INTEGER");

                    // Must agree with Up in name, column type and nullability, or the recorded
                    // model and the real schema would differ.
                    b.Property<bool?>("HideWhatsNew_2025_0_0")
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

                    // Same table that Up and Down change.
                    b.ToTable("AskedQuestions");
                });

                // ClientSettings is restated unchanged; this migration makes no change to the
                // Settings table.
                modelBuilder.Entity("LanviTia.Gen7.Swimming.WpfCommon.Models.ClientSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Text defaults such as Blue, en, default, auto and Dark fill a new row whose
                    // property is null on insert.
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

                    // A default of 0 equals the int CLR default, so a row inserted with 0 and one
                    // left unset both store 0.
                    b.Property<int>("LastCourseSelected")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    // These two text columns have no default and stay null until set.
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
            }
        }
    }
