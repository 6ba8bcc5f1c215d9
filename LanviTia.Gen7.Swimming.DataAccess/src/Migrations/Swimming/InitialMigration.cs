/*
 * Defines the first Entity Framework Core migration for SwimmingContext on SQLite. Up builds the
 * whole schema: four standalone tables come first, and then each child table once the tables its
 * foreign keys name already exist. It ends by adding one index per foreign-key column. Down drops
 * the same tables with children before parents, so no table is removed while another table still
 * points at it. The column types follow the SQLite provider's mapping: bool, byte, int and long
 * become INTEGER, and string, DateTime and decimal become TEXT.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using LanviTia.Gen7.Swimming.DataAccess;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    [DbContext(typeof(SwimmingContext))]
    [Migration("20170415234451_InitialMigration")]
    public partial class InitialMigration : Migration
    {
        /// <summary>
        /// Creates the 14 tables of the first model, in the order the target model in
        /// InitialMigration.Designer.cs gives: each table comes after the tables its foreign keys point
        /// to, and the indexes follow.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // PerformanceMetrics has no foreign keys, so it can be created first. SwimHeats later
            // references it through a unique key, which gives one metrics row per heat. Every
            // counter column is non-null, so an insert must supply each one. The int, long and
            // byte columns are all stored as SQLite INTEGER; the generic CLR type only shapes the
            // model side.
            migrationBuilder.CreateTable(
                name: "PerformanceMetrics",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BP1CanRxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP1CanTxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP1EventBufMax = table.Column<int>(type: "INTEGER", nullable: false),
                    BP2CanRxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP2CanTxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP2EventBufMax = table.Column<int>(type: "INTEGER", nullable: false),
                    BP3CanRxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP3CanTxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP3EventBufMax = table.Column<int>(type: "INTEGER", nullable: false),
                    BP4CanRxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP4CanTxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP4EventBufMax = table.Column<int>(type: "INTEGER", nullable: false),
                    BP5CanRxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP5CanTxBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    BP5EventBufMax = table.Column<int>(type: "INTEGER", nullable: false),
                    Can0MaxNegMsgBusDelay = table.Column<long>(type: "INTEGER", nullable: false),
                    Can0MaxPosMsgBusDelay = table.Column<long>(type: "INTEGER", nullable: false),
                    Can1MaxNegMsgBusDelay = table.Column<long>(type: "INTEGER", nullable: false),
                    Can1MaxPosMsgBusDelay = table.Column<long>(type: "INTEGER", nullable: false),
                    DataOutBufDataLength = table.Column<int>(type: "INTEGER", nullable: false),
                    DataOutBufMaxBufContent0Size = table.Column<int>(type: "INTEGER", nullable: false),
                    DataOutBufMaxBufContent5Size = table.Column<int>(type: "INTEGER", nullable: false),
                    DataOutBufMaxBufContentSSize = table.Column<int>(type: "INTEGER", nullable: false),
                    IdleMainLoopBetweenIrqsMax = table.Column<int>(type: "INTEGER", nullable: false),
                    IdleMainLoopBetweenIrqsMin = table.Column<int>(type: "INTEGER", nullable: false),
                    LessThanOneTickInMainLoopCounter = table.Column<int>(type: "INTEGER", nullable: false),
                    MoreThanOneTickInMainLoopCounter = table.Column<long>(type: "INTEGER", nullable: false),
                    TcCan0RxMsgBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    TcCan0RxMsgBufDataLength = table.Column<int>(type: "INTEGER", nullable: false),
                    TcCan0TxMsgBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    TcCan0TxMsgBufDataLength = table.Column<int>(type: "INTEGER", nullable: false),
                    TcCan1RxMsgBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    TcCan1RxMsgBufDataLength = table.Column<int>(type: "INTEGER", nullable: false),
                    TcCan1TxMsgBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    TcCan1TxMsgBufDataLength = table.Column<int>(type: "INTEGER", nullable: false),
                    TcCanOutMsgBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    TcCanOutMsgBufDataLength = table.Column<int>(type: "INTEGER", nullable: false),
                    TcOutMsgBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    TcOutMsgBufDataLength = table.Column<int>(type: "INTEGER", nullable: false),
                    TcSweepOutMsgBuf = table.Column<int>(type: "INTEGER", nullable: false),
                    TcSweepOutMsgBufDataLength = table.Column<int>(type: "INTEGER", nullable: false),
                    Uart0OutBufferQty = table.Column<byte>(type: "INTEGER", nullable: false),
                    Uart0OutFilling = table.Column<byte>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The Sqlite:Autoincrement annotation on Id, used on all 14 tables here, makes
                    // SQLite emit AUTOINCREMENT. Ids of deleted rows are then not reused for new
                    // inserts.
                    table.PrimaryKey("PK_PerformanceMetrics", x => x.Id);
                });

            // SwimMeets is the root of the meet data. RecordTag, Sessions and Teams all cascade
            // from it, so deleting one meet row removes its tags, sessions, teams and everything
            // that cascades from those in turn. The dates and text fields are nullable, so a meet
            // can be saved before they are known.
            migrationBuilder.CreateTable(
                name: "SwimMeets",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EndDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    GoverningBody = table.Column<int>(type: "INTEGER", nullable: false),
                    Host = table.Column<string>(type: "TEXT", nullable: true),
                    HowManyIndividualPlacesToScore = table.Column<int>(type: "INTEGER", nullable: false),
                    HowManyRelayPlacesToScore = table.Column<int>(type: "INTEGER", nullable: false),
                    HowManyToScorePerTeam = table.Column<int>(type: "INTEGER", nullable: false),
                    IndividualPointsString = table.Column<string>(type: "TEXT", nullable: true),
                    Location = table.Column<string>(type: "TEXT", nullable: true),
                    RelayPointsString = table.Column<string>(type: "TEXT", nullable: true),
                    StartDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Title = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Every table's primary key constraint is named PK_ plus the table name, and
                    // the foreign key names used below follow the same pattern.
                    table.PrimaryKey("PK_SwimMeets", x => x.Id);
                });

            // SwimmingSettings stands alone, with no foreign keys of its own. Its only dependent
            // is ScoreboardMappings. Its timing values are non-null long tick counts stored as
            // INTEGER.
            migrationBuilder.CreateTable(
                name: "SwimmingSettings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AutomaticallyAdjustLaneMalfunction = table.Column<bool>(type: "INTEGER", nullable: false),
                    BackupButtonAdjustmentTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    BackupComparisonIntervalTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    BeeperVolume = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClearLanesOnNextRace = table.Column<bool>(type: "INTEGER", nullable: false),
                    DefaultAlwaysOffLanesString = table.Column<string>(type: "TEXT", nullable: true),
                    DefaultFirstLane = table.Column<int>(type: "INTEGER", nullable: false),
                    DefaultLaneMapping = table.Column<int>(type: "INTEGER", nullable: false),
                    DefaultLanesInPool = table.Column<int>(type: "INTEGER", nullable: false),
                    DefaultPoolLength = table.Column<int>(type: "INTEGER", nullable: false),
                    DefaultPoolUnit = table.Column<int>(type: "INTEGER", nullable: false),
                    EmulateTenLaneNumber = table.Column<bool>(type: "INTEGER", nullable: false),
                    EvenLengthRaceStartEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    FarEndPadDelayTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    FarEndPrimaryFinish = table.Column<int>(type: "INTEGER", nullable: false),
                    FarEndRelayJudgingDevice = table.Column<int>(type: "INTEGER", nullable: false),
                    GoverningBody = table.Column<int>(type: "INTEGER", nullable: false),
                    LengthsCountDirection = table.Column<int>(type: "INTEGER", nullable: false),
                    ModuleOrder = table.Column<int>(type: "INTEGER", nullable: false),
                    ModulesUsed = table.Column<int>(type: "INTEGER", nullable: false),
                    NameCasing = table.Column<int>(type: "INTEGER", nullable: false),
                    NameFormat = table.Column<int>(type: "INTEGER", nullable: false),
                    NearEndPadDelayTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    NearEndPrimaryFinish = table.Column<int>(type: "INTEGER", nullable: false),
                    NearEndRelayJudgingDevice = table.Column<int>(type: "INTEGER", nullable: false),
                    OddLengthRaceStartEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    PadDelayAtStartTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PaperSize = table.Column<int>(type: "INTEGER", nullable: false),
                    PostIntermediatePlaces = table.Column<bool>(type: "INTEGER", nullable: false),
                    PrintSponsorMessage = table.Column<bool>(type: "INTEGER", nullable: false),
                    PromoteInputsFarEnd = table.Column<bool>(type: "INTEGER", nullable: false),
                    PromoteInputsNearEnd = table.Column<bool>(type: "INTEGER", nullable: false),
                    RecordBackupSplits = table.Column<bool>(type: "INTEGER", nullable: false),
                    RecordFlag = table.Column<int>(type: "INTEGER", nullable: false),
                    RelayJudgingIntervalTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    ScoreboardIntensity = table.Column<int>(type: "INTEGER", nullable: false),
                    ScoreboardSplits = table.Column<int>(type: "INTEGER", nullable: false),
                    ShowStartReactionTimes = table.Column<bool>(type: "INTEGER", nullable: false),
                    SplitDisplayTimeTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    TimingResolution = table.Column<int>(type: "INTEGER", nullable: false),
                    WirelessChannel = table.Column<byte>(type: "INTEGER", nullable: false),
                    WirelessPan = table.Column<byte>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key on Id is what ScoreboardMappings.SwimmingSettingsId points at, so
                    // this table must exist before that one is created.
                    table.PrimaryKey("PK_SwimmingSettings", x => x.Id);
                });

            // RecordTag must follow SwimMeets because SQLite cannot add a foreign key to an
            // existing table with ALTER TABLE. Every constraint therefore has to be declared
            // inside CreateTable, against a table that already exists or against the table itself.
            migrationBuilder.CreateTable(
                name: "RecordTag",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SwimMeetId = table.Column<int>(type: "INTEGER", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    IsTimeStandard = table.Column<bool>(type: "INTEGER", nullable: false),
                    Order = table.Column<int>(type: "INTEGER", nullable: false),
                    UsedForScoreboard = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Code is nullable TEXT, so tags without a code are allowed. No uniqueness is
                    // enforced on Code or Order.
                    table.PrimaryKey("PK_RecordTag", x => x.Id);
                    // Cascade means that deleting a meet also deletes all of its RecordTag rows.
                    // SwimMeetId is non-null, so a tag cannot exist without a meet.
                    table.ForeignKey(
                        name: "FK_RecordTag_SwimMeets_SwimMeetId",
                        column: x => x.SwimMeetId,
                        principalTable: "SwimMeets",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Sessions repeats the pool layout columns found in SwimmingSettings (FirstLane,
            // LaneMapping, LanesInPool, PoolLength, PoolUnit). Each session row therefore carries
            // its own copy rather than linking to the settings row.
            migrationBuilder.CreateTable(
                name: "Sessions",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SwimMeetId = table.Column<int>(type: "INTEGER", nullable: false),
                    AlwaysOffLanesString = table.Column<string>(type: "TEXT", nullable: true),
                    DayOfMeet = table.Column<int>(type: "INTEGER", nullable: false),
                    FirstLane = table.Column<int>(type: "INTEGER", nullable: false),
                    LaneMapping = table.Column<int>(type: "INTEGER", nullable: false),
                    LanesInPool = table.Column<int>(type: "INTEGER", nullable: false),
                    PoolLength = table.Column<int>(type: "INTEGER", nullable: false),
                    PoolUnit = table.Column<int>(type: "INTEGER", nullable: false),
                    SessionNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    StartTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Tag = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key on Id is the target of SwimEvents.SessionId, so Sessions has to be
                    // created before SwimEvents.
                    table.PrimaryKey("PK_Sessions", x => x.Id);
                    // Deleting a meet cascades to its sessions, and from there on to their events,
                    // heats, lanes, split times and relay athletes.
                    table.ForeignKey(
                        name: "FK_Sessions_SwimMeets_SwimMeetId",
                        column: x => x.SwimMeetId,
                        principalTable: "SwimMeets",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Teams hangs off a meet. A deleted meet takes its teams with it, and the teams take
            // their athletes through FK_Athletes_Teams_TeamId.
            migrationBuilder.CreateTable(
                name: "Teams",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SwimMeetId = table.Column<int>(type: "INTEGER", nullable: false),
                    Abbreviation = table.Column<string>(type: "TEXT", nullable: true),
                    FullName = table.Column<string>(type: "TEXT", nullable: true),
                    ShortName = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key on Id is the target of Athletes.TeamId.
                    table.PrimaryKey("PK_Teams", x => x.Id);
                    // SwimMeetId is non-null and cascades, so every team belongs to exactly one
                    // meet and is removed along with it.
                    table.ForeignKey(
                        name: "FK_Teams_SwimMeets_SwimMeetId",
                        column: x => x.SwimMeetId,
                        principalTable: "SwimMeets",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // MappedModule is the only nullable column here besides the key, so a mapping row can
            // exist with no module assigned.
            migrationBuilder.CreateTable(
                name: "ScoreboardMappings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ChannelNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDynamicModule = table.Column<bool>(type: "INTEGER", nullable: false),
                    MappedModule = table.Column<int>(type: "INTEGER", nullable: true),
                    SwimmingSettingsId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Primary key for the mapping rows. No uniqueness is enforced on
                    // ChannelNumber, so two rows may share a channel.
                    table.PrimaryKey("PK_ScoreboardMappings", x => x.Id);
                    // Cascade deletes all mappings when their settings row is deleted. This is the
                    // only foreign key into SwimmingSettings.
                    table.ForeignKey(
                        name: "FK_ScoreboardMappings_SwimmingSettings_SwimmingSettingsId",
                        column: x => x.SwimmingSettingsId,
                        principalTable: "SwimmingSettings",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SwimEvents has two self-references, NextSegmentEventId and
            // PreviousNextSegmentEventId, which can link one event row to others in the same
            // table. Both are nullable, so an event need not link to any other. LowerAge and
            // UpperAge are nullable, while the remaining descriptive integers are required.
            migrationBuilder.CreateTable(
                name: "SwimEvents",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    NextSegmentEventId = table.Column<int>(type: "INTEGER", nullable: true),
                    PreviousNextSegmentEventId = table.Column<int>(type: "INTEGER", nullable: true),
                    SessionId = table.Column<int>(type: "INTEGER", nullable: false),
                    CustomAgeGroupString = table.Column<string>(type: "TEXT", nullable: true),
                    CustomString = table.Column<string>(type: "TEXT", nullable: true),
                    Distance = table.Column<int>(type: "INTEGER", nullable: false),
                    EventNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    EventStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    FinishEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    Gender = table.Column<int>(type: "INTEGER", nullable: false),
                    IsCustom = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsRelay = table.Column<bool>(type: "INTEGER", nullable: false),
                    LowerAge = table.Column<int>(type: "INTEGER", nullable: true),
                    NumberOfRelaySwimmers = table.Column<int>(type: "INTEGER", nullable: false),
                    Order = table.Column<int>(type: "INTEGER", nullable: false),
                    PoolLength = table.Column<int>(type: "INTEGER", nullable: false),
                    PoolUnit = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceOptions = table.Column<int>(type: "INTEGER", nullable: false),
                    Round = table.Column<int>(type: "INTEGER", nullable: false),
                    StartEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    Stroke = table.Column<int>(type: "INTEGER", nullable: false),
                    Tag = table.Column<string>(type: "TEXT", nullable: true),
                    UpperAge = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key on Id is the target of the two self-referencing foreign keys below,
                    // and of RecordTimes.SwimEventId and SwimHeats.SwimEventId.
                    table.PrimaryKey("PK_SwimEvents", x => x.Id);
                    // Deleting a session cascades to its events, and through them to record times
                    // and heats.
                    table.ForeignKey(
                        name: "FK_SwimEvents_Sessions_SessionId",
                        column: x => x.SessionId,
                        principalTable: "Sessions",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so the default of no action applies. With foreign keys
                    // enforced, deleting an event that another event names in NextSegmentEventId
                    // is rejected until that column is cleared or the other row is gone.
                    table.ForeignKey(
                        name: "FK_SwimEvents_SwimEvents_NextSegmentEventId",
                        column: x => x.NextSegmentEventId,
                        principalTable: "SwimEvents",
                        principalColumn: "Id");
                    // This is the same no-action rule for PreviousNextSegmentEventId. A chain of
                    // linked events must be unlinked before its members can be deleted one at a
                    // time.
                    table.ForeignKey(
                        name: "FK_SwimEvents_SwimEvents_PreviousNextSegmentEventId",
                        column: x => x.PreviousNextSegmentEventId,
                        principalTable: "SwimEvents",
                        principalColumn: "Id");
                });

            // Athletes must follow Teams because TeamId is a required foreign key. Lanes and
            // RelayAthletes later refer back to this table.
            migrationBuilder.CreateTable(
                name: "Athletes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TeamId = table.Column<int>(type: "INTEGER", nullable: false),
                    AthleteStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    FamilyName = table.Column<string>(type: "TEXT", nullable: true),
                    Gender = table.Column<int>(type: "INTEGER", nullable: false),
                    GivenName = table.Column<string>(type: "TEXT", nullable: true),
                    UseEastAsianNameOrder = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key on Id is the target of both Lanes.AthleteId and
                    // RelayAthletes.AthleteId.
                    table.PrimaryKey("PK_Athletes", x => x.Id);
                    // Deleting a team cascades to its athletes. Those athletes are still named by
                    // Lanes and RelayAthletes through no-action keys, so such a delete fails while
                    // a lane or relay row still points at one of them.
                    table.ForeignKey(
                        name: "FK_Athletes_Teams_TeamId",
                        column: x => x.TeamId,
                        principalTable: "Teams",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // RecordTimes cascades from SwimEvents, so it is created after that table. TimeTicks
            // is nullable, which allows a record entry that has no time yet.
            migrationBuilder.CreateTable(
                name: "RecordTimes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SwimEventId = table.Column<int>(type: "INTEGER", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    HolderName = table.Column<string>(type: "TEXT", nullable: true),
                    HolderTeam = table.Column<string>(type: "TEXT", nullable: true),
                    IsTimeStandard = table.Column<bool>(type: "INTEGER", nullable: false),
                    Order = table.Column<int>(type: "INTEGER", nullable: false),
                    TimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    UsedForScoreboard = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Primary key for the record rows. Code and Order carry no uniqueness
                    // constraint.
                    table.PrimaryKey("PK_RecordTimes", x => x.Id);
                    // Deleting an event deletes all of its record times.
                    table.ForeignKey(
                        name: "FK_RecordTimes_SwimEvents_SwimEventId",
                        column: x => x.SwimEventId,
                        principalTable: "SwimEvents",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SwimHeats needs both PerformanceMetrics and SwimEvents to exist first. It copies
            // many descriptive columns from SwimEvents (Distance, Stroke, Gender, ages, pool and
            // start/finish ends) and adds its own run state: HeatStatus, IsRunning, IsFinished,
            // FalseStart and StartTime. Those copies are separate columns with no constraint
            // keeping them equal to the event's values.
            migrationBuilder.CreateTable(
                name: "SwimHeats",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PerformanceMetricsId = table.Column<int>(type: "INTEGER", nullable: false),
                    SwimEventId = table.Column<int>(type: "INTEGER", nullable: false),
                    BackupTimeAdjustmentTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    CustomAgeGroupString = table.Column<string>(type: "TEXT", nullable: true),
                    CustomString = table.Column<string>(type: "TEXT", nullable: true),
                    Distance = table.Column<int>(type: "INTEGER", nullable: false),
                    EventTag = table.Column<string>(type: "TEXT", nullable: true),
                    FalseStart = table.Column<bool>(type: "INTEGER", nullable: false),
                    FinishEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    FirstLane = table.Column<int>(type: "INTEGER", nullable: false),
                    Gender = table.Column<int>(type: "INTEGER", nullable: false),
                    HeatNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    HeatStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    IsCustom = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsFinished = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsRelay = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsRunning = table.Column<bool>(type: "INTEGER", nullable: false),
                    LowerAge = table.Column<int>(type: "INTEGER", nullable: true),
                    NumberOfRelaySwimmers = table.Column<int>(type: "INTEGER", nullable: false),
                    PoolLength = table.Column<int>(type: "INTEGER", nullable: false),
                    PoolUnit = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceOptions = table.Column<int>(type: "INTEGER", nullable: false),
                    Round = table.Column<int>(type: "INTEGER", nullable: false),
                    StartEnd = table.Column<int>(type: "INTEGER", nullable: false),
                    StartTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Stroke = table.Column<int>(type: "INTEGER", nullable: false),
                    TimingResolution = table.Column<int>(type: "INTEGER", nullable: false),
                    UpperAge = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key on Id is the target of Lanes.SwimHeatId.
                    table.PrimaryKey("PK_SwimHeats", x => x.Id);
                    // Cascade runs from metrics to heat: deleting a PerformanceMetrics row deletes
                    // the heat that uses it, and with it that heat's lanes, split times and relay
                    // athletes.
                    table.ForeignKey(
                        name: "FK_SwimHeats_PerformanceMetrics_PerformanceMetricsId",
                        column: x => x.PerformanceMetricsId,
                        principalTable: "PerformanceMetrics",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an event cascades to all of its heats.
                    table.ForeignKey(
                        name: "FK_SwimHeats_SwimEvents_SwimEventId",
                        column: x => x.SwimEventId,
                        principalTable: "SwimEvents",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Lanes holds one row per lane per heat. Every time value is a nullable long tick
            // count stored as INTEGER, so a missing time is null rather than zero. Each backup and
            // original time has a matching Discard or IsManual flag, and those flags are non-null.
            // PointsScored is a decimal stored as TEXT, following the SQLite provider mapping.
            migrationBuilder.CreateTable(
                name: "Lanes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AthleteId = table.Column<int>(type: "INTEGER", nullable: true),
                    SwimHeatId = table.Column<int>(type: "INTEGER", nullable: false),
                    AthleteStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    BackupATimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    BackupBTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    BackupCTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    CalculatedBackupTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    CalculatedWatchTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    DiscardBackupATime = table.Column<bool>(type: "INTEGER", nullable: false),
                    DiscardBackupBTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    DiscardBackupCTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    DiscardWatchATime = table.Column<bool>(type: "INTEGER", nullable: false),
                    DiscardWatchBTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    DiscardWatchCTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsActive = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDisqualified = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExhibition = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManaualFinishTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualBackupATime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualBackupBTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualBackupCTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualStartReaction = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsNoShow = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsPromotedBackupTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsTurnedOff = table.Column<bool>(type: "INTEGER", nullable: false),
                    LaneNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    LaneOffReason = table.Column<int>(type: "INTEGER", nullable: false),
                    LengthsRequired = table.Column<int>(type: "INTEGER", nullable: false),
                    OfficialFinishTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    OriginalBackupATimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    OriginalBackupBTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    OriginalBackupCTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    OriginalOfficialFinishTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    OriginalStartReactionTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    PlaceInEvent = table.Column<int>(type: "INTEGER", nullable: true),
                    PlaceInHeatNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    PointsScored = table.Column<decimal>(type: "TEXT", nullable: true),
                    StartReactionTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    WatchATimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    WatchBTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    WatchCTimeTicks = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key on Id is the target of RelayAthletes.LaneId and SplitTimes.LaneId.
                    table.PrimaryKey("PK_Lanes", x => x.Id);
                    // AthleteId is nullable and uses no action. A lane may have no athlete, and an
                    // athlete referenced here blocks that athlete's own deletion until the lane is
                    // cleared or removed.
                    table.ForeignKey(
                        name: "FK_Lanes_Athletes_AthleteId",
                        column: x => x.AthleteId,
                        principalTable: "Athletes",
                        principalColumn: "Id");
                    // Deleting a heat cascades to its lanes, and from there to their split times
                    // and relay athletes.
                    table.ForeignKey(
                        name: "FK_Lanes_SwimHeats_SwimHeatId",
                        column: x => x.SwimHeatId,
                        principalTable: "SwimHeats",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // RelayAthletes links athletes to lanes, with ExchangePosition as its only required
            // data column. Both foreign keys are nullable, so a row can exist with neither link
            // set.
            migrationBuilder.CreateTable(
                name: "RelayAthletes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AthleteId = table.Column<int>(type: "INTEGER", nullable: true),
                    LaneId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExchangePosition = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Primary key for the relay rows. The same athlete and lane pair may appear
                    // more than once because nothing here makes it unique.
                    table.PrimaryKey("PK_RelayAthletes", x => x.Id);
                    // No-action reference: an athlete still named in a relay row cannot be deleted
                    // while enforcement is on.
                    table.ForeignKey(
                        name: "FK_RelayAthletes_Athletes_AthleteId",
                        column: x => x.AthleteId,
                        principalTable: "Athletes",
                        principalColumn: "Id");
                    // Even though LaneId is nullable, deleting a lane still deletes every relay
                    // row that points at it. Rows with a null LaneId are left untouched.
                    table.ForeignKey(
                        name: "FK_RelayAthletes_Lanes_LaneId",
                        column: x => x.LaneId,
                        principalTable: "Lanes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SplitTimes belongs to a lane. PreviousSplitId is a self-reference, so a split can
            // point back to an earlier split row. SplitAddTime is the one non-null DateTime column
            // in the schema and is stored as TEXT, so every insert must supply it.
            migrationBuilder.CreateTable(
                name: "SplitTimes",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LaneId = table.Column<int>(type: "INTEGER", nullable: false),
                    PreviousSplitId = table.Column<int>(type: "INTEGER", nullable: true),
                    BackupATimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    BackupBTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    BackupCTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    End = table.Column<int>(type: "INTEGER", nullable: false),
                    Index = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDummy = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualBackupATime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualBackupBTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualBackupCTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualPadTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsManualRelayTime = table.Column<bool>(type: "INTEGER", nullable: false),
                    Length = table.Column<int>(type: "INTEGER", nullable: false),
                    OriginalBackupATimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    OriginalBackupBTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    OriginalBackupCTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    OriginalPadTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    OriginalRelayTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    PadTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    RelayTimeTicks = table.Column<long>(type: "INTEGER", nullable: true),
                    SplitAddTime = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key on Id is also the target of PreviousSplitId on this same table.
                    table.PrimaryKey("PK_SplitTimes", x => x.Id);
                    // Deleting a lane cascades to all of its split times.
                    table.ForeignKey(
                        name: "FK_SplitTimes_Lanes_LaneId",
                        column: x => x.LaneId,
                        principalTable: "Lanes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The self-reference uses no action. A split named as another split's
                    // PreviousSplitId cannot be deleted until the later split is removed or
                    // unlinked. Cascading a whole lane removes all of its splits in a single
                    // statement.
                    table.ForeignKey(
                        name: "FK_SplitTimes_SplitTimes_PreviousSplitId",
                        column: x => x.PreviousSplitId,
                        principalTable: "SplitTimes",
                        principalColumn: "Id");
                });

            // The indexes come after all tables because each CreateIndex needs its table to exist.
            // SQLite does not index foreign-key columns on its own, so each of the 17 foreign keys
            // gets an index here. Without them, lookups by parent and cascade checks would scan
            // the child table.
            migrationBuilder.CreateIndex(
                name: "IX_Athletes_TeamId",
                table: "Athletes",
                column: "TeamId");

            // Indexes Lanes.AthleteId, which the no-action check uses when an athlete row is
            // deleted.
            migrationBuilder.CreateIndex(
                name: "IX_Lanes_AthleteId",
                table: "Lanes",
                column: "AthleteId");

            // Indexes Lanes.SwimHeatId, which serves both heat-to-lane lookups and the cascade
            // from SwimHeats.
            migrationBuilder.CreateIndex(
                name: "IX_Lanes_SwimHeatId",
                table: "Lanes",
                column: "SwimHeatId");

            // Index on RecordTag.SwimMeetId for the meet cascade and for per-meet lookups.
            migrationBuilder.CreateIndex(
                name: "IX_RecordTag_SwimMeetId",
                table: "RecordTag",
                column: "SwimMeetId");

            // Index on RecordTimes.SwimEventId for the event cascade.
            migrationBuilder.CreateIndex(
                name: "IX_RecordTimes_SwimEventId",
                table: "RecordTimes",
                column: "SwimEventId");

            // Index on RelayAthletes.AthleteId, which backs the no-action check from Athletes.
            migrationBuilder.CreateIndex(
                name: "IX_RelayAthletes_AthleteId",
                table: "RelayAthletes",
                column: "AthleteId");

            // Index on RelayAthletes.LaneId, which backs the cascade from Lanes.
            migrationBuilder.CreateIndex(
                name: "IX_RelayAthletes_LaneId",
                table: "RelayAthletes",
                column: "LaneId");

            // Index on ScoreboardMappings.SwimmingSettingsId for the settings cascade.
            migrationBuilder.CreateIndex(
                name: "IX_ScoreboardMappings_SwimmingSettingsId",
                table: "ScoreboardMappings",
                column: "SwimmingSettingsId");

            // Index on Sessions.SwimMeetId for the meet cascade.
            migrationBuilder.CreateIndex(
                name: "IX_Sessions_SwimMeetId",
                table: "Sessions",
                column: "SwimMeetId");

            // Index on SplitTimes.LaneId, which is used when a lane delete cascades to its splits.
            migrationBuilder.CreateIndex(
                name: "IX_SplitTimes_LaneId",
                table: "SplitTimes",
                column: "LaneId");

            // Index on the self-referencing PreviousSplitId, so finding the split that follows a
            // given split does not scan the table.
            migrationBuilder.CreateIndex(
                name: "IX_SplitTimes_PreviousSplitId",
                table: "SplitTimes",
                column: "PreviousSplitId");

            // Index on SwimEvents.NextSegmentEventId for the self-reference check when an event is
            // deleted.
            migrationBuilder.CreateIndex(
                name: "IX_SwimEvents_NextSegmentEventId",
                table: "SwimEvents",
                column: "NextSegmentEventId");

            // Index on SwimEvents.PreviousNextSegmentEventId for the second self-reference.
            migrationBuilder.CreateIndex(
                name: "IX_SwimEvents_PreviousNextSegmentEventId",
                table: "SwimEvents",
                column: "PreviousNextSegmentEventId");

            // Index on SwimEvents.SessionId for the session cascade.
            migrationBuilder.CreateIndex(
                name: "IX_SwimEvents_SessionId",
                table: "SwimEvents",
                column: "SessionId");

            // This is the only unique index in the migration. It makes the heat-to-metrics link
            // one-to-one: if heat 1 has PerformanceMetricsId 7, inserting heat 2 with
            // PerformanceMetricsId 7 fails.
            migrationBuilder.CreateIndex(
                name: "IX_SwimHeats_PerformanceMetricsId",
                table: "SwimHeats",
                column: "PerformanceMetricsId",
                unique: true);

            // Non-unique index on SwimHeats.SwimEventId, since one event can have many heats.
            migrationBuilder.CreateIndex(
                name: "IX_SwimHeats_SwimEventId",
                table: "SwimHeats",
                column: "SwimEventId");

            // Index on Teams.SwimMeetId for the meet cascade.
            migrationBuilder.CreateIndex(
                name: "IX_Teams_SwimMeetId",
                table: "Teams",
                column: "SwimMeetId");
        }

        /// <summary>
        /// Reverses Up by dropping all 14 tables and no separate indexes, because SQLite removes a
        /// table's indexes along with the table. The order drops every child before any table it
        /// references, so that no parent table is dropped while a table pointing at it remains.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // RecordTag depends only on SwimMeets and nothing depends on it, so it can go first.
            migrationBuilder.DropTable(name: "RecordTag");

            // RecordTimes references SwimEvents, which is dropped later.
            migrationBuilder.DropTable(name: "RecordTimes");

            // RelayAthletes references both Athletes and Lanes, so it must be gone before either
            // of those is dropped.
            migrationBuilder.DropTable(name: "RelayAthletes");

            // SplitTimes references Lanes and itself, so it is dropped before Lanes.
            migrationBuilder.DropTable(name: "SplitTimes");

            // ScoreboardMappings has to go before SwimmingSettings, its only parent.
            migrationBuilder.DropTable(name: "ScoreboardMappings");

            // Lanes can be dropped now that RelayAthletes and SplitTimes, its two dependents, are
            // gone. Athletes and SwimHeats, which it references, follow later.
            migrationBuilder.DropTable(name: "Lanes");

            // SwimmingSettings has no remaining dependents once ScoreboardMappings is gone.
            migrationBuilder.DropTable(name: "SwimmingSettings");

            // Athletes follows both Lanes and RelayAthletes, which pointed at it, and it comes
            // before its parent Teams.
            migrationBuilder.DropTable(name: "Athletes");

            // SwimHeats follows Lanes and precedes both of its parents, PerformanceMetrics and
            // SwimEvents.
            migrationBuilder.DropTable(name: "SwimHeats");

            // Teams has no dependents left and must go before SwimMeets.
            migrationBuilder.DropTable(name: "Teams");

            // PerformanceMetrics is free to drop once SwimHeats is gone.
            migrationBuilder.DropTable(name: "PerformanceMetrics");

            // SwimEvents follows RecordTimes and SwimHeats; its self-references go away with the
            // table itself.
            migrationBuilder.DropTable(name: "SwimEvents");

            // Sessions comes after SwimEvents and before SwimMeets.
            migrationBuilder.DropTable(name: "Sessions");

            // SwimMeets is dropped last because RecordTag, Sessions and Teams all referenced it.
            migrationBuilder.DropTable(name: "SwimMeets");
        }
    }
}
