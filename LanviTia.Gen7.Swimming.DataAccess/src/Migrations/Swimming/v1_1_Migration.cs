/*
 * Moves the SQLite schema forward by one step and back again. Up adds an EnableWireless flag to
 * SwimmingSettings and a SerialCourseConfigIdsString column to Sessions. It then creates
 * SessionSpecificSettings, tied one-to-one to Sessions through a unique index, and
 * SessionSpecificScoreboardMapping, which holds many rows per settings row. Down undoes these
 * steps in reverse dependency order. BuildTargetModel describes the whole entity model as it
 * stands once Up has run: first each entity's properties, keys and indexes, then, in a second
 * pass, the relationships between them.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.DataAccess;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    /// <summary>
    /// Binds this migration to SwimmingContext, so only that context's migration runs pick it up
    /// and only its history table records it.
    /// </summary>
    [DbContext(typeof(SwimmingContext))]
    [Migration("20180417164000_v1_1_Migration")]
    public class v1_1_Migration : Migration
    {
        /// <summary>
        /// Reverses Up. The mapping table goes first because its foreign key points at
        /// SessionSpecificSettings; dropping the parent first would leave a constraint that refers
        /// to a missing table. The two added columns are removed last, since neither new table
        /// depends on them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops the table together with its index on SessionSpecificSettingsId and all
            // per-session mapping rows in it.
            migrationBuilder.DropTable("SessionSpecificScoreboardMapping");

            // Drops the settings table and its unique SessionId index, which discards every
            // per-session settings row.
            migrationBuilder.DropTable("SessionSpecificSettings");

            // Removes the wireless flag that Up added with a default of false.
            migrationBuilder.DropColumn("EnableWireless", "SwimmingSettings");

            // Removes the column Up added, losing any values stored in it since then.
            migrationBuilder.DropColumn("SerialCourseConfigIdsString", "Sessions");
        }

        /// <summary>
        /// Steps run in dependency order. Plain column additions come first, then the parent table
        /// SessionSpecificSettings, then the child table whose foreign key references it, and
        /// finally the indexes on the foreign key columns of tables that now exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is NOT NULL, so SQLite needs a non-null default to add it to a table that
            // already has rows. With false as the default, every existing SwimmingSettings row
            // reads EnableWireless as false after the upgrade.
            migrationBuilder.AddColumn<bool>(
                name: "EnableWireless",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: false);

            // Existing Sessions rows receive the string "0,0,0,0": four comma-separated entries,
            // each zero. The model at the Session entity declares the same default with
            // ValueGeneratedOnAdd. So an insert that leaves this property null is filled with the
            // default by the database and does not store null.
            migrationBuilder.AddColumn<string>(
                name: "SerialCourseConfigIdsString",
                table: "Sessions",
                nullable: true,
                defaultValue: "0,0,0,0");

            // Holds one row of settings for each session. Its columns cover most of
            // SwimmingSettings' fields, plus the lane and pool columns that SwimmingSettings keeps
            // under Default-prefixed names, plus ScoreboardPhasing and ScoreboardSingleLine
            // columns that SwimmingSettings lacks. The table starts empty; no existing settings
            // are copied into it, so a session has no row here until code inserts one. The
            // Autoincrement annotation makes Id an AUTOINCREMENT key, so ids of deleted rows are
            // not handed out again.
            migrationBuilder.CreateTable(
                name: "SessionSpecificSettings",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AlwaysOffLanesString = table.Column<string>(nullable: true),
                    AutomaticallyAdjustLaneMalfunction = table.Column<bool>(nullable: false),
                    BackupButtonAdjustmentTicks = table.Column<long>(nullable: false),
                    BackupComparisonIntervalTicks = table.Column<long>(nullable: false),
                    ClearLanesOnNextRace = table.Column<bool>(nullable: false),
                    DisableStartReactionForBackstroke = table.Column<bool>(nullable: false),
                    EmulateTenLaneNumber = table.Column<bool>(nullable: false),
                    EvenLengthRaceStartEnd = table.Column<int>(nullable: false),
                    FarEndLaneMapping = table.Column<int>(nullable: false),
                    FarEndPadDelayTicks = table.Column<long>(nullable: false),
                    FarEndPrimaryFinish = table.Column<int>(nullable: false),
                    FarEndRelayJudgingDevice = table.Column<int>(nullable: false),
                    FirstLane = table.Column<int>(nullable: false),
                    LaneMapping = table.Column<int>(nullable: false),
                    LanesInPool = table.Column<int>(nullable: false),
                    LengthsCountDirection = table.Column<int>(nullable: false),
                    ModuleOrder = table.Column<int>(nullable: false),
                    ModulesUsed = table.Column<int>(nullable: false),
                    NameCasing = table.Column<int>(nullable: false),
                    NameFormat = table.Column<int>(nullable: false),
                    NearEndPadDelayTicks = table.Column<long>(nullable: false),
                    NearEndPrimaryFinish = table.Column<int>(nullable: false),
                    NearEndRelayJudgingDevice = table.Column<int>(nullable: false),
                    OddLengthRaceStartEnd = table.Column<int>(nullable: false),
                    PadDelayAtStartTicks = table.Column<long>(nullable: false),
                    PoolLength = table.Column<int>(nullable: false),
                    PoolUnit = table.Column<int>(nullable: false),
                    PostIntermediatePlaces = table.Column<bool>(nullable: false),
                    PromoteInputsFarEnd = table.Column<bool>(nullable: false),
                    PromoteInputsNearEnd = table.Column<bool>(nullable: false),
                    RecordBackupSplits = table.Column<bool>(nullable: false),
                    RecordFlag = table.Column<int>(nullable: false),
                    RelayJudgingIntervalTicks = table.Column<long>(nullable: false),
                    ScoreboardIntensity = table.Column<int>(nullable: false),
                    ScoreboardPhasingEnabled = table.Column<bool>(nullable: false),
                    ScoreboardPhasingTimeTicks = table.Column<long>(nullable: false),
                    ScoreboardSingleLineIncludePlaceOrder = table.Column<bool>(nullable: false),
                    ScoreboardSingleLineModuleListString = table.Column<string>(nullable: true, defaultValue: ""),
                    ScoreboardSingleLineStepCount = table.Column<int>(nullable: false),
                    ScoreboardSingleLineStepTimeTicks = table.Column<long>(nullable: false),
                    ScoreboardSplits = table.Column<int>(nullable: false),
                    SessionId = table.Column<int>(nullable: false),
                    ShowSecondsOnTimeOfDay = table.Column<bool>(nullable: false),
                    ShowStartReactionTimes = table.Column<bool>(nullable: false),
                    SplitDisplayTimeTicks = table.Column<long>(nullable: false),
                    TimingResolution = table.Column<int>(nullable: false),
                    Use24HourClock = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // Single-column key on the autoincrement Id; SessionId is kept unique
                    // separately by the index created at the end of Up.
                    table.PrimaryKey("PK_SessionSpecificSettings", x => x.Id);
                    // Cascade delete ties each settings row's lifetime to its session. Deleting a
                    // Sessions row removes its settings row, and through the next table's cascade
                    // also that row's scoreboard mappings.
                    table.ForeignKey(
                        name: "FK_SessionSpecificSettings_Sessions_SessionId",
                        column: x => x.SessionId,
                        principalTable: "Sessions",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Per-session channel mappings with the same column shape as the global
            // ScoreboardMappings table, except that the owner key points at
            // SessionSpecificSettings rather than SwimmingSettings. MappedModule is nullable, so a
            // channel row can exist with no module assigned.
            migrationBuilder.CreateTable(
                name: "SessionSpecificScoreboardMapping",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ChannelNumber = table.Column<int>(nullable: false),
                    IsDynamicModule = table.Column<bool>(nullable: false),
                    MappedModule = table.Column<int>(nullable: true),
                    SessionSpecificSettingsId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Autoincrement Id key; many rows may share one SessionSpecificSettingsId.
                    table.PrimaryKey("PK_SessionSpecificScoreboardMapping", x => x.Id);
                    // Cascade means removing a settings row removes all of its mappings, so no
                    // mapping is left pointing at a missing parent.
                    table.ForeignKey(
                        name: "FK_SessionSpecificScoreboardMapping_SessionSpecificSettings_SessionSpecificSettingsId",
                        column: x => x.SessionSpecificSettingsId,
                        principalTable: "SessionSpecificSettings",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A non-unique index, so that loading or cascade-deleting all mappings of one settings
            // row does not scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_SessionSpecificScoreboardMapping_SessionSpecificSettingsId",
                table: "SessionSpecificScoreboardMapping",
                column: "SessionSpecificSettingsId");

            // The unique flag turns the Session-to-settings link into one-to-one. A second insert
            // with an existing SessionId fails with a constraint violation instead of creating a
            // duplicate row. This matches IsUnique on the model's SessionId index and
            // WithOne("Settings") in the relationship section.
            migrationBuilder.CreateIndex(
                name: "IX_SessionSpecificSettings_SessionId",
                table: "SessionSpecificSettings",
                column: "SessionId",
                unique: true);
        }

        /// <summary>
        /// Gives the full model after this migration as EF sees it: entity names, property types
        /// and nullability, keys, indexes, table names and relationships. Entities are named by
        /// string, not by type, so this description does not depend on how the classes look today.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core version string under which this model description is stated.
            modelBuilder
                .HasAnnotation("ProductVersion", "1.1.2");

            // Athletes belong to a Team through a required TeamId; the relationship itself is set
            // up in the second pass below.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // ValueGeneratedOnAdd on an int key means the database assigns Id on insert.
                    // Each entity here declares its key this way.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AthleteStatus");

                    b.Property<string>("FamilyName");

                    b.Property<int>("Gender");

                    b.Property<string>("GivenName");

                    b.Property<int>("TeamId");

                    b.Property<bool>("UseEastAsianNameOrder");

                    b.HasKey("Id");

                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

            // A swimmer slot in one heat. AthleteId is nullable, so a lane can exist without an
            // athlete, while SwimHeatId is required. Times are stored as 64-bit tick counts. Each
            // backup time A/B/C has a current value, an Original value, a Discard flag and an
            // IsManual flag; the watch times A/B/C carry only a value and a Discard flag.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("AthleteId");

                    b.Property<int>("AthleteStatus");

                    b.Property<long?>("BackupATimeTicks");

                    b.Property<long?>("BackupBTimeTicks");

                    b.Property<long?>("BackupCTimeTicks");

                    b.Property<long?>("CalculatedBackupTimeTicks");

                    b.Property<long?>("CalculatedWatchTimeTicks");

                    b.Property<bool>("DiscardBackupATime");

                    b.Property<bool>("DiscardBackupBTime");

                    b.Property<bool>("DiscardBackupCTime");

                    b.Property<bool>("DiscardWatchATime");

                    b.Property<bool>("DiscardWatchBTime");

                    b.Property<bool>("DiscardWatchCTime");

                    b.Property<bool>("IsActive");

                    b.Property<bool>("IsDisqualified");

                    b.Property<bool>("IsExhibition");

                    // Property names map directly to column names, so renaming any of them here
                    // without a matching schema change makes the model disagree with the database.
                    b.Property<bool>("IsManaualFinishTime");

                    b.Property<bool>("IsManualBackupATime");

                    b.Property<bool>("IsManualBackupBTime");

                    b.Property<bool>("IsManualBackupCTime");

                    b.Property<bool>("IsManualStartReaction");

                    b.Property<bool>("IsNoShow");

                    b.Property<bool>("IsPromotedBackupTime");

                    b.Property<bool>("IsTurnedOff");

                    b.Property<int>("LaneNumber");

                    b.Property<int>("LaneOffReason");

                    b.Property<int>("LengthsRequired");

                    b.Property<long?>("OfficialFinishTimeTicks");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalOfficialFinishTimeTicks");

                    b.Property<long?>("OriginalStartReactionTicks");

                    // Place values are nullable; null means no place is stored, which is distinct
                    // from any numeric place.
                    b.Property<int?>("PlaceInEvent");

                    b.Property<int?>("PlaceInHeatNumber");

                    // Stored as decimal so that points scored need not be whole numbers.
                    b.Property<decimal?>("PointsScored");

                    b.Property<long?>("StartReactionTicks");

                    b.Property<int>("SwimHeatId");

                    b.Property<long?>("WatchATimeTicks");

                    b.Property<long?>("WatchBTimeTicks");

                    b.Property<long?>("WatchCTimeTicks");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("SwimHeatId");

                    b.ToTable("Lanes");
                });

            // A flat record of numeric counters with no foreign key of its own. It is reached only
            // from SwimHeat through PerformanceMetricsId, whose unique index lets each metrics row
            // belong to at most one heat.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("BP1CanRxBuf");

                    b.Property<int>("BP1CanTxBuf");

                    b.Property<int>("BP1EventBufMax");

                    b.Property<int>("BP2CanRxBuf");

                    b.Property<int>("BP2CanTxBuf");

                    b.Property<int>("BP2EventBufMax");

                    b.Property<int>("BP3CanRxBuf");

                    b.Property<int>("BP3CanTxBuf");

                    b.Property<int>("BP3EventBufMax");

                    b.Property<int>("BP4CanRxBuf");

                    b.Property<int>("BP4CanTxBuf");

                    b.Property<int>("BP4EventBufMax");

                    b.Property<int>("BP5CanRxBuf");

                    b.Property<int>("BP5CanTxBuf");

                    b.Property<int>("BP5EventBufMax");

                    b.Property<long>("Can0MaxNegMsgBusDelay");

                    b.Property<long>("Can0MaxPosMsgBusDelay");

                    b.Property<long>("Can1MaxNegMsgBusDelay");

                    b.Property<long>("Can1MaxPosMsgBusDelay");

                    b.Property<int>("DataOutBufDataLength");

                    b.Property<int>("DataOutBufMaxBufContent0Size");

                    b.Property<int>("DataOutBufMaxBufContent5Size");

                    b.Property<int>("DataOutBufMaxBufContentSSize");

                    b.Property<int>("IdleMainLoopBetweenIrqsMax");

                    b.Property<int>("IdleMainLoopBetweenIrqsMin");

                    b.Property<int>("LessThanOneTickInMainLoopCounter");

                    b.Property<long>("MoreThanOneTickInMainLoopCounter");

                    b.Property<int>("TcCan0RxMsgBuf");

                    b.Property<int>("TcCan0RxMsgBufDataLength");

                    b.Property<int>("TcCan0TxMsgBuf");

                    b.Property<int>("TcCan0TxMsgBufDataLength");

                    b.Property<int>("TcCan1RxMsgBuf");

                    b.Property<int>("TcCan1RxMsgBufDataLength");

                    b.Property<int>("TcCan1TxMsgBuf");

                    b.Property<int>("TcCan1TxMsgBufDataLength");

                    b.Property<int>("TcCanOutMsgBuf");

                    b.Property<int>("TcCanOutMsgBufDataLength");

                    b.Property<int>("TcOutMsgBuf");

                    b.Property<int>("TcOutMsgBufDataLength");

                    b.Property<int>("TcSweepOutMsgBuf");

                    b.Property<int>("TcSweepOutMsgBufDataLength");

                    // These two counters are single bytes, so they hold values from 0 to 255 only.
                    b.Property<byte>("Uart0OutBufferQty");

                    b.Property<byte>("Uart0OutFilling");

                    b.HasKey("Id");

                    b.ToTable("PerformanceMetrics");
                });

            // Mapped to the singular table name "RecordTag", unlike the plural names of most other
            // tables. Any raw SQL has to use that exact name.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Code");

                    b.Property<bool>("IsTimeStandard");

                    b.Property<int>("Order");

                    b.Property<int>("SwimMeetId");

                    b.Property<bool>("UsedForScoreboard");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("RecordTag");
                });

            // Record and standard times attached to a SwimEvent. TimeTicks is nullable, so an
            // entry can carry a code and holder without a time.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Code");

                    b.Property<string>("HolderName");

                    b.Property<string>("HolderTeam");

                    b.Property<bool>("IsTimeStandard");

                    b.Property<int>("Order");

                    b.Property<int>("SwimEventId");

                    b.Property<long?>("TimeTicks");

                    b.Property<bool>("UsedForScoreboard");

                    b.HasKey("Id");

                    b.HasIndex("SwimEventId");

                    b.ToTable("RecordTimes");
                });

            // Links an athlete to a relay lane at a given ExchangePosition. Both foreign keys are
            // nullable. Only the Lane side cascades, as configured in the relationship section.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("AthleteId");

                    b.Property<int>("ExchangePosition");

                    b.Property<int?>("LaneId");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("LaneId");

                    b.ToTable("RelayAthletes");
                });

            // Besides its meet link, Session keeps its own lane and pool columns (FirstLane,
            // LanesInPool, PoolLength and so on). The same names now also exist in
            // SessionSpecificSettings, so the model does not force the two copies to agree.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlwaysOffLanesString");

                    b.Property<int>("DayOfMeet");

                    b.Property<int>("FarEndLaneMapping");

                    b.Property<int>("FirstLane");

                    b.Property<int>("LaneMapping");

                    b.Property<int>("LanesInPool");

                    b.Property<int>("PoolLength");

                    b.Property<int>("PoolUnit");

                    b.Property<int?>("SerialConfigId");

                    // Matches the default given in Up. ValueGeneratedOnAdd together with
                    // HasDefaultValue means a null property on insert is left to the database
                    // default "0,0,0,0".
                    b.Property<string>("SerialCourseConfigIdsString")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("0,0,0,0");

                    b.Property<int>("SessionNumber");

                    b.Property<DateTime?>("StartTime");

                    b.Property<int>("SwimMeetId");

                    b.Property<string>("Tag");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("Sessions");
                });

            // One timed length within a lane. PreviousSplitId can point at another SplitTime, so a
            // lane's splits can form a chain. Each backup time and the pad and relay times keep a
            // current and an Original value, mirroring Lane.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<long?>("BackupATimeTicks");

                    b.Property<long?>("BackupBTimeTicks");

                    b.Property<long?>("BackupCTimeTicks");

                    b.Property<int>("End");

                    b.Property<int?>("Index");

                    b.Property<bool>("IsDummy");

                    b.Property<bool>("IsManualBackupATime");

                    b.Property<bool>("IsManualBackupBTime");

                    b.Property<bool>("IsManualBackupCTime");

                    b.Property<bool>("IsManualPadTime");

                    b.Property<bool>("IsManualRelayTime");

                    // Declared as int? but marked IsRequired, so the column is NOT NULL and every
                    // split must belong to a lane.
                    b.Property<int?>("LaneId")
                        .IsRequired();

                    b.Property<int>("Length");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalPadTimeTicks");

                    b.Property<long?>("OriginalRelayTimeTicks");

                    b.Property<long?>("PadTimeTicks");

                    // A nullable self-reference; the first split of a chain has no previous split.
                    b.Property<int?>("PreviousSplitId");

                    b.Property<long?>("RelayTimeTicks");

                    b.Property<DateTime>("SplitAddTime");

                    b.HasKey("Id");

                    b.HasIndex("LaneId");

                    b.HasIndex("PreviousSplitId");

                    b.ToTable("SplitTimes");
                });

            // An event within a session. Stroke, distance, gender and age bounds are stored here
            // and again on each SwimHeat.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("CustomAgeGroupString");

                    b.Property<string>("CustomString");

                    b.Property<int>("Distance");

                    b.Property<int>("EventNumber");

                    b.Property<int>("EventStatus");

                    b.Property<int>("FinishEnd");

                    b.Property<int>("Gender");

                    b.Property<bool>("IsCustom");

                    b.Property<bool>("IsRelay");

                    b.Property<int?>("LowerAge");

                    // Two nullable self-references to other SwimEvent rows. Each is configured
                    // with WithMany(), so the schema does not stop several events from naming the
                    // same next or previous segment.
                    b.Property<int?>("NextSegmentEventId");

                    b.Property<int>("NumberOfRelaySwimmers");

                    b.Property<int>("Order");

                    b.Property<int>("PoolLength");

                    b.Property<int>("PoolUnit");

                    b.Property<int?>("PreviousNextSegmentEventId");

                    b.Property<int>("RaceOptions");

                    b.Property<int>("Round");

                    b.Property<int>("SessionId");

                    b.Property<int>("StartEnd");

                    b.Property<int>("Stroke");

                    b.Property<string>("Tag");

                    b.Property<int?>("UpperAge");

                    b.HasKey("Id");

                    b.HasIndex("NextSegmentEventId");

                    b.HasIndex("PreviousNextSegmentEventId");

                    b.HasIndex("SessionId");

                    b.ToTable("SwimEvents");
                });

            // One heat of a SwimEvent. It copies the event's race description (Distance, Stroke,
            // Gender, ages, Round and so on), so a heat row holds these values on its own. It adds
            // run state such as IsRunning, IsFinished and StartTime.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<long>("BackupTimeAdjustmentTicks");

                    b.Property<string>("CustomAgeGroupString");

                    b.Property<string>("CustomString");

                    b.Property<int>("Distance");

                    b.Property<string>("EventTag");

                    b.Property<bool>("FalseStart");

                    b.Property<int>("FinishEnd");

                    b.Property<int>("FirstLane");

                    b.Property<int>("Gender");

                    b.Property<int>("HeatNumber");

                    b.Property<int>("HeatStatus");

                    b.Property<bool>("IsCustom");

                    b.Property<bool>("IsFinished");

                    b.Property<bool>("IsRelay");

                    b.Property<bool>("IsRunning");

                    b.Property<int?>("LowerAge");

                    b.Property<int>("NumberOfRelaySwimmers");

                    // Required and, through the unique index below, one-to-one. Every heat must
                    // reference exactly one PerformanceMetrics row, and no two heats may share
                    // one.
                    b.Property<int?>("PerformanceMetricsId")
                        .IsRequired();

                    b.Property<int>("PoolLength");

                    b.Property<int>("PoolUnit");

                    b.Property<int>("RaceNumber");

                    b.Property<int>("RaceOptions");

                    b.Property<int>("Round");

                    b.Property<int>("StartEnd");

                    b.Property<DateTime?>("StartTime");

                    b.Property<int>("Stroke");

                    b.Property<int>("SwimEventId");

                    b.Property<int>("TimingResolution");

                    b.Property<int?>("UpperAge");

                    b.HasKey("Id");

                    // Uniqueness here is what makes the HasOne/WithOne link with
                    // PerformanceMetrics one-to-one at the database level.
                    b.HasIndex("PerformanceMetricsId")
                        .IsUnique();

                    b.HasIndex("SwimEventId");

                    b.ToTable("SwimHeats");
                });

            // The root of the meet data. It has no foreign key; sessions, teams and record tags
            // all hang off it.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime?>("EndDate");

                    b.Property<int>("GoverningBody");

                    b.Property<string>("Host");

                    b.Property<int>("HowManyIndividualPlacesToScore");

                    b.Property<int>("HowManyRelayPlacesToScore");

                    b.Property<int>("HowManyToScorePerTeam");

                    // Points tables are kept as strings; their format is set by the code that
                    // reads and writes them.
                    b.Property<string>("IndividualPointsString");

                    b.Property<string>("Location");

                    b.Property<string>("RelayPointsString");

                    b.Property<DateTime?>("StartDate");

                    b.Property<string>("Title");

                    b.HasKey("Id");

                    b.ToTable("SwimMeets");
                });

            // Teams are owned by one SwimMeet and own their athletes.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Abbreviation");

                    b.Property<string>("FullName");

                    b.Property<string>("ShortName");

                    b.Property<int>("SwimMeetId");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("Teams");
                });

            // Global channel mappings owned by the single-row-style SwimmingSettings through
            // SwimmingSettingsId.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    // Declared int? but IsRequired, so each mapping must have an owning settings
                    // row.
                    b.Property<int?>("SwimmingSettingsId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMappings");
                });

            // The table name matches the one created in Up. If the two differ, the model and the
            // database would address different tables.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    b.Property<int?>("SessionSpecificSettingsId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("SessionSpecificSettingsId");

                    b.ToTable("SessionSpecificScoreboardMapping");
                });

            // Must match the columns created in Up one for one. A property added here without a
            // column, or the reverse, makes queries fail at run time.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlwaysOffLanesString");

                    b.Property<bool>("AutomaticallyAdjustLaneMalfunction");

                    b.Property<long>("BackupButtonAdjustmentTicks");

                    b.Property<long>("BackupComparisonIntervalTicks");

                    b.Property<bool>("ClearLanesOnNextRace");

                    b.Property<bool>("DisableStartReactionForBackstroke");

                    b.Property<bool>("EmulateTenLaneNumber");

                    b.Property<int>("EvenLengthRaceStartEnd");

                    b.Property<int>("FarEndLaneMapping");

                    b.Property<long>("FarEndPadDelayTicks");

                    b.Property<int>("FarEndPrimaryFinish");

                    b.Property<int>("FarEndRelayJudgingDevice");

                    b.Property<int>("FirstLane");

                    b.Property<int>("LaneMapping");

                    b.Property<int>("LanesInPool");

                    b.Property<int>("LengthsCountDirection");

                    b.Property<int>("ModuleOrder");

                    b.Property<int>("ModulesUsed");

                    b.Property<int>("NameCasing");

                    b.Property<int>("NameFormat");

                    b.Property<long>("NearEndPadDelayTicks");

                    b.Property<int>("NearEndPrimaryFinish");

                    b.Property<int>("NearEndRelayJudgingDevice");

                    b.Property<int>("OddLengthRaceStartEnd");

                    b.Property<long>("PadDelayAtStartTicks");

                    b.Property<int>("PoolLength");

                    b.Property<int>("PoolUnit");

                    b.Property<bool>("PostIntermediatePlaces");

                    b.Property<bool>("PromoteInputsFarEnd");

                    b.Property<bool>("PromoteInputsNearEnd");

                    b.Property<bool>("RecordBackupSplits");

                    b.Property<int>("RecordFlag");

                    b.Property<long>("RelayJudgingIntervalTicks");

                    b.Property<int>("ScoreboardIntensity");

                    b.Property<bool>("ScoreboardPhasingEnabled");

                    b.Property<long>("ScoreboardPhasingTimeTicks");

                    b.Property<bool>("ScoreboardSingleLineIncludePlaceOrder");

                    // The only column here with a declared default. A null value on insert becomes
                    // an empty string, so readers see "" rather than null for new rows.
                    b.Property<string>("ScoreboardSingleLineModuleListString")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("");

                    b.Property<int>("ScoreboardSingleLineStepCount");

                    b.Property<long>("ScoreboardSingleLineStepTimeTicks");

                    b.Property<int>("ScoreboardSplits");

                    b.Property<int>("SessionId");

                    b.Property<bool>("ShowSecondsOnTimeOfDay");

                    b.Property<bool>("ShowStartReactionTimes");

                    b.Property<long>("SplitDisplayTimeTicks");

                    b.Property<int>("TimingResolution");

                    b.Property<bool>("Use24HourClock");

                    b.HasKey("Id");

                    // Unique, matching the index created in Up, so at most one settings row exists
                    // per session.
                    b.HasIndex("SessionId")
                        .IsUnique();

                    b.ToTable("SessionSpecificSettings");
                });

            // The global settings entity. The Default-prefixed lane and pool values here
            // correspond to the unprefixed columns on Session and SessionSpecificSettings.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("AutomaticallyAdjustLaneMalfunction");

                    b.Property<long>("BackupButtonAdjustmentTicks");

                    b.Property<long>("BackupComparisonIntervalTicks");

                    b.Property<byte>("BeeperVolume");

                    b.Property<bool>("ClearLanesOnNextRace");

                    b.Property<string>("DefaultAlwaysOffLanesString");

                    b.Property<int>("DefaultFarEndLaneMapping");

                    b.Property<int>("DefaultFirstLane");

                    b.Property<int>("DefaultLaneMapping");

                    b.Property<int>("DefaultLanesInPool");

                    b.Property<int>("DefaultPoolLength");

                    b.Property<int>("DefaultPoolUnit");

                    b.Property<bool>("DisableStartReactionForBackstroke");

                    b.Property<bool>("EmulateTenLaneNumber");

                    // The flag added by Up; it is non-nullable, so old rows read false.
                    b.Property<bool>("EnableWireless");

                    b.Property<int>("EvenLengthRaceStartEnd");

                    b.Property<long>("FarEndPadDelayTicks");

                    b.Property<int>("FarEndPrimaryFinish");

                    b.Property<int>("FarEndRelayJudgingDevice");

                    b.Property<int>("GoverningBody");

                    b.Property<int>("LengthsCountDirection");

                    b.Property<int>("ModuleOrder");

                    b.Property<int>("ModulesUsed");

                    b.Property<int>("NameCasing");

                    b.Property<int>("NameFormat");

                    b.Property<long>("NearEndPadDelayTicks");

                    b.Property<int>("NearEndPrimaryFinish");

                    b.Property<int>("NearEndRelayJudgingDevice");

                    b.Property<int>("OddLengthRaceStartEnd");

                    b.Property<long>("PadDelayAtStartTicks");

                    b.Property<int>("PaperSize");

                    b.Property<bool>("PostIntermediatePlaces");

                    b.Property<bool>("PrintSponsorMessage");

                    b.Property<bool>("PromoteInputsFarEnd");

                    b.Property<bool>("PromoteInputsNearEnd");

                    b.Property<bool>("RecordBackupSplits");

                    b.Property<int>("RecordFlag");

                    b.Property<long>("RelayJudgingIntervalTicks");

                    b.Property<int>("ScoreboardIntensity");

                    b.Property<int>("ScoreboardSplits");

                    b.Property<bool>("ShowSecondsOnTimeOfDay");

                    b.Property<bool>("ShowStartReactionTimes");

                    b.Property<long>("SplitDisplayTimeTicks");

                    b.Property<int>("TimingResolution");

                    b.Property<bool>("Use24HourClock");

                    b.Property<byte>("WirelessChannel");

                    b.Property<byte>("WirelessPan");

                    b.HasKey("Id");

                    b.ToTable("SwimmingSettings");
                });

            // A second Entity call for an already declared type adds to that entity's
            // configuration rather than replacing it. This pass sets only relationships.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // Deleting a team removes its athletes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                        .WithMany("Athletes")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    // WithMany() with no name means Athlete has no collection of its lanes. The
                    // link is optional because AthleteId is nullable, and no delete behaviour is
                    // set here.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId");

                    // Deleting a heat removes its lanes, and from there their splits and relay
                    // athletes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "SwimHeat")
                        .WithMany("Lanes")
                        .HasForeignKey("SwimHeatId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("RecordTags")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("RecordTimes")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId");

                    // Deleting a lane removes the relay athlete rows under it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("RelayAthletes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    // The top of the main cascade chain. Deleting a SwimMeet removes its sessions,
                    // then their events, heats, lanes and splits, along with each session's
                    // specific settings and mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Sessions")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("SplitTimes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // A self-reference with no cascade configured; deleting a split is not set
                    // here to remove the splits that point back at it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                        .WithMany()
                        .HasForeignKey("PreviousSplitId");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    // Two separate one-way links to other events. Neither has a reverse collection
                    // or a delete behaviour set.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "NextSegment")
                        .WithMany()
                        .HasForeignKey("NextSegmentEventId");

                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "PreviousSegment")
                        .WithMany()
                        .HasForeignKey("PreviousNextSegmentEventId");

                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithMany("Events")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    // The dependent type is named in HasForeignKey to put the key on SwimHeat.
                    // Because the cascade runs from PerformanceMetrics to SwimHeat, deleting a
                    // metrics row deletes the heat that references it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                        .WithOne("SwimHeat")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting an event removes all of its heats.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("Heats")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Teams")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    // HasOne with no navigation name: mappings have no reference back to their
                    // settings, only the settings' ScoreboardMappings collection.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
                {
                    // Same shape as the global mappings. A settings row's collection is named
                    // ScoreboardMappings, and deleting the row deletes its mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SessionSpecificSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    // One-to-one with the key on SessionSpecificSettings.SessionId, exposed on
                    // Session as Settings. The cascade mirrors the foreign key created in Up, so
                    // removing a session removes its settings row.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithOne("Settings")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", "SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
