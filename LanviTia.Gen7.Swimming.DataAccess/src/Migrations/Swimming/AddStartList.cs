/*
 * Adds storage for start lists to the SQLite schema behind SwimmingContext: a StartLists table
 * tied to Sessions, a StartListLanes table tied to StartLists, and an integer
 * MMAlphaUdpServiceMode column on SwimmingSettings. Up applies these changes in dependency order:
 * the column first, then the parent table before the child table whose foreign key points at it,
 * then the indexes on both foreign key columns. Down undoes them in reverse, child table before
 * parent, then the column. BuildTargetModel changes nothing in the database; it describes, as
 * metadata, the whole entity model as this migration leaves it, and EF Core reads that description
 * through the migration's TargetModel.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.DataAccess;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    /// <summary>
    /// The DbContext attribute binds this migration to SwimmingContext, so only that context's
    /// migrator applies it. The Migration id string is the key EF Core writes to its migrations
    /// history table and sorts on to order migrations, so changing it makes an already applied
    /// database treat this migration as new.
    /// </summary>
    [DbContext(typeof(SwimmingContext))]
    [Migration("20210203174229_AddStartList")]
    public class AddStartList : Migration
    {
        /// <summary>
        /// Runs the steps of Up backwards. Dropping a table in SQLite also drops its indexes, so
        /// the two indexes created in Up need no DropIndex calls here. Every row stored in the two
        /// start list tables, and every value in the new settings column, is lost when this runs.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The lanes table goes first because its StartListId foreign key references
            // StartLists; dropping the parent first would leave that constraint pointing at a
            // missing table.
            migrationBuilder.DropTable(
                name: "StartListLanes");

            // Only the start list table is removed; the Sessions rows it referenced are left as
            // they are.
            migrationBuilder.DropTable(
                name: "StartLists");

            // Removes the column added first in Up. If Up runs again later, every existing
            // settings row gets the default 0 again, not the value it held before.
            migrationBuilder.DropColumn(
                name: "MMAlphaUdpServiceMode",
                table: "SwimmingSettings");
        }

        /// <summary>
        /// Applies the schema change. Steps are ordered so that each table or column a later step
        /// refers to already exists: StartListLanes needs StartLists for its foreign key, and each
        /// CreateIndex needs its table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing SwimmingSettings rows need a value;
            // defaultValue 0 fills every existing row with 0. The model further down declares the
            // same default, so new rows inserted without a value also get 0.
            migrationBuilder.AddColumn<int>(
                name: "MMAlphaUdpServiceMode",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: 0);

            // Event titles and the two record times may be absent and are stored as NULL, while
            // event number, heat number and session id must always have a value. The
            // Sqlite:Autoincrement annotation makes the provider emit AUTOINCREMENT, so SQLite
            // will not hand a deleted row's id to a new row.
            migrationBuilder.CreateTable(
                name: "StartLists",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EventNumber = table.Column<int>(nullable: false),
                    EventTitle = table.Column<string>(nullable: true),
                    HeatNumber = table.Column<int>(nullable: false),
                    RecordTime1 = table.Column<long>(nullable: true),
                    RecordTime2 = table.Column<long>(nullable: true),
                    SessionId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Id alone is the primary key; no uniqueness is placed on event and heat
                    // number, so the same pair can appear more than once in a session.
                    table.PrimaryKey("PK_StartLists", x => x.Id);
                    // SessionId is non-nullable, so each start list must point at an existing
                    // session. Cascade means deleting a Session deletes its start lists, and
                    // through the next table's own cascade, their lanes as well.
                    table.ForeignKey(
                        name: "FK_StartLists_Sessions_SessionId",
                        column: x => x.SessionId,
                        principalTable: "Sessions",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Name, age and team are nullable strings; LaneNumber is required. StartListId is
            // nullable, so a lane row can exist without belonging to any start list.
            migrationBuilder.CreateTable(
                name: "StartListLanes",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Age = table.Column<string>(nullable: true),
                    FirstName = table.Column<string>(nullable: true),
                    LaneNumber = table.Column<int>(nullable: false),
                    LastName = table.Column<string>(nullable: true),
                    Team = table.Column<string>(nullable: true),
                    StartListId = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    // As with StartLists, only Id is the key; nothing stops two rows in one start
                    // list from having the same LaneNumber.
                    table.PrimaryKey("PK_StartListLanes", x => x.Id);
                    // Cascade applies only to lanes whose StartListId is set: deleting a start
                    // list removes the lanes pointing at it, while lanes with a NULL StartListId
                    // are never touched by it.
                    table.ForeignKey(
                        name: "FK_StartListLanes_StartLists_StartListId",
                        column: x => x.StartListId,
                        principalTable: "StartLists",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Non-unique index on the foreign key, so one start list can have many lanes; it
            // speeds loading the lanes of a start list and finding the rows a cascade delete must
            // remove.
            migrationBuilder.CreateIndex(
                name: "IX_StartListLanes_StartListId",
                table: "StartListLanes",
                column: "StartListId");

            // Non-unique index on SessionId, so a session can hold many start lists; it backs
            // lookups by session and the cascade from Sessions.
            migrationBuilder.CreateIndex(
                name: "IX_StartLists_SessionId",
                table: "StartLists",
                column: "SessionId");
        }

        /// <summary>
        /// Entities are named by their full type-name strings, not by CLR types. The first group of
        /// blocks declares each entity's properties, key, indexes and table name; the later group
        /// declares the relationships between those entities, so every entity a relationship names
        /// must be declared above it. The StartList and StartListLane blocks and the
        /// MMAlphaUdpServiceMode property must describe the same columns and nullability that Up
        /// creates.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core product version string as a model annotation; it has no effect
            // on tables or columns.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // TeamId is a non-nullable int, so every athlete must belong to a team; the index on
            // it backs the Team relationship declared further down.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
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

            // Times are nullable 64-bit tick counts and flags are non-nullable booleans. AthleteId
            // is nullable, so a lane can exist with no athlete, while SwimHeatId is required and
            // ties each lane to one heat.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // Nullable because the Athlete relationship below uses Restrict and a lane can
                    // be left without an athlete.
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

                    b.Property<int?>("PlaceInEvent");

                    b.Property<int?>("PlaceInHeatNumber");

                    b.Property<decimal?>("PointsScored");

                    b.Property<long?>("StartReactionTicks");

                    // Required foreign key; deleting the heat deletes this lane through the
                    // cascade declared below.
                    b.Property<int>("SwimHeatId");

                    b.Property<long?>("WatchATimeTicks");

                    b.Property<long?>("WatchBTimeTicks");

                    b.Property<long?>("WatchCTimeTicks");

                    b.HasKey("Id");

                    // Indexes exist on both foreign key columns so lanes can be found by athlete
                    // and by heat.
                    b.HasIndex("AthleteId");

                    b.HasIndex("SwimHeatId");

                    b.ToTable("Lanes");
                });

            // Holds only counters, sizes and delays with no foreign key of its own; the link to a
            // heat lives on SwimHeat as PerformanceMetricsId with a unique index, which makes each
            // metrics row belong to at most one heat.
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

                    // These four delay values are 64-bit while most other counters are 32-bit
                    // ints, and the last two properties are bytes.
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

                    b.Property<byte>("Uart0OutBufferQty");

                    b.Property<byte>("Uart0OutFilling");

                    b.HasKey("Id");

                    b.ToTable("PerformanceMetrics");
                });

            // The table name is singular, unlike most others here; the string given to ToTable
            // must match the real table name exactly or queries fail.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Code");

                    b.Property<bool>("IsTimeStandard");

                    b.Property<int>("Order");

                    // Required link to the owning meet; the meet's deletion cascades to these
                    // tags.
                    b.Property<int>("SwimMeetId");

                    b.Property<bool>("UsedForScoreboard");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("RecordTag");
                });

            // Record entries hang off an event, not a meet; TimeTicks is nullable so an entry can
            // exist with no time.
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

            // Both foreign keys are nullable, so a relay athlete row can exist without an athlete
            // or without a lane.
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

            // SwimMeetId is required, so each session belongs to one meet; sessions are the parent
            // of events, start lists and session-specific settings.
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

                    // Because the property has a database default and is value-generated on add,
                    // EF Core leaves it out of the INSERT when it still holds null, and the
                    // database stores the default. For example, adding a Session without setting
                    // this string yields a row holding "0,0,0,0".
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

            // Split times hang off a lane and can point back to an earlier split through
            // PreviousSplitId, forming a chain of splits per lane.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<long?>("BackupATimeTicks");

                    b.Property<long?>("BackupBTimeTicks");

                    b.Property<long?>("BackupCTimeTicks");

                    b.Property<bool>("DisregardThisSplit");

                    b.Property<int>("End");

                    b.Property<int?>("Index");

                    b.Property<bool>("IsDummy");

                    b.Property<bool>("IsManualBackupATime");

                    b.Property<bool>("IsManualBackupBTime");

                    b.Property<bool>("IsManualBackupCTime");

                    b.Property<bool>("IsManualPadTime");

                    b.Property<bool>("IsManualRelayTime");

                    // Declared as int? in the class but marked required, so the column is NOT NULL
                    // and a split must always belong to a lane.
                    b.Property<int?>("LaneId")
                        .IsRequired();

                    b.Property<int>("Length");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalPadTimeTicks");

                    b.Property<long?>("OriginalRelayTimeTicks");

                    b.Property<long?>("PadTimeTicks");

                    // Nullable self-reference to another split; a split with no predecessor leaves
                    // it NULL.
                    b.Property<int?>("PreviousSplitId");

                    b.Property<long?>("RelayTimeTicks");

                    // Non-nullable, so every split row carries a DateTime value.
                    b.Property<DateTime>("SplitAddTime");

                    b.Property<long?>("SubtractiveTimeTicks");

                    b.HasKey("Id");

                    b.HasIndex("LaneId");

                    b.HasIndex("PreviousSplitId");

                    b.ToTable("SplitTimes");
                });

            // Mirrors the StartLists table built in Up, with the same nullability on each column.
            // The relationship below gives no navigation on this side, only the StartLists
            // collection on Session.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("EventNumber");

                    b.Property<string>("EventTitle");

                    b.Property<int>("HeatNumber");

                    // Nullable longs, matching the nullable columns Up creates, so either record
                    // time can be absent.
                    b.Property<long?>("RecordTime1");

                    b.Property<long?>("RecordTime2");

                    b.Property<int>("SessionId");

                    b.HasKey("Id");

                    b.HasIndex("SessionId");

                    b.ToTable("StartLists");
                });

            // Mirrors StartListLanes from Up; StartListId is int? to match the nullable column, so
            // a lane need not belong to a start list.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartListLane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Age");

                    b.Property<string>("FirstName");

                    b.Property<int>("LaneNumber");

                    b.Property<string>("LastName");

                    // The index on this key below matches IX_StartListLanes_StartListId created in
                    // Up.
                    b.Property<int?>("StartListId");

                    b.Property<string>("Team");

                    b.HasKey("Id");

                    b.HasIndex("StartListId");

                    b.ToTable("StartListLanes");
                });

            // Events belong to one session and may point at two other events through
            // NextSegmentEventId and PreviousNextSegmentEventId, both nullable and both indexed
            // below.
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

                    // Nullable self-reference; Restrict on the relationship below means an event
                    // that another event points to this way cannot be deleted until that reference
                    // is cleared.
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

            // Each heat belongs to one event and must have exactly one PerformanceMetrics row,
            // enforced by the required key and the unique index below.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<long>("BackupComparisonIntervalTicks");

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

                    // int? in the class but required, so the column is NOT NULL; together with the
                    // unique index this gives each heat its own metrics row.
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

                    // Unique, so no two heats can share one PerformanceMetrics row.
                    b.HasIndex("PerformanceMetricsId")
                        .IsUnique();

                    b.HasIndex("SwimEventId");

                    b.ToTable("SwimHeats");
                });

            // Top-level entity with no foreign key; sessions, teams and record tags all hang off
            // it.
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

                    b.Property<string>("IndividualPointsString");

                    b.Property<bool>("IsArchived");

                    b.Property<string>("Location");

                    b.Property<string>("RelayPointsString");

                    b.Property<DateTime?>("StartDate");

                    b.Property<string>("Title");

                    b.HasKey("Id");

                    b.ToTable("SwimMeets");
                });

            // Teams belong to a meet and own their athletes; deleting a team cascades to its
            // athletes.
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

            // Scoreboard channel mappings for the global settings row; MappedModule is nullable so
            // a channel can be left unmapped.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    b.Property<int>("SwimmingSettingsId");

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMappings");
                });

            // Same shape as ScoreboardMapping but owned by a session's own settings instead of the
            // global settings row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    b.Property<int>("SessionSpecificSettingsId");

                    b.HasKey("Id");

                    b.HasIndex("SessionSpecificSettingsId");

                    b.ToTable("SessionSpecificScoreboardMapping");
                });

            // Per-session copy of many of the global settings; the unique index on SessionId below
            // allows at most one such row per session.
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

                    b.Property<string>("FarEndAdvancedLaneMappingString");

                    b.Property<int>("FarEndCableHarnessLaneMapping");

                    b.Property<int>("FarEndLaneMapping");

                    b.Property<long>("FarEndPadDelayTicks");

                    b.Property<int>("FarEndPrimaryFinish");

                    b.Property<int>("FarEndRelayJudgingDevice");

                    b.Property<int>("FirstLane");

                    b.Property<int>("LaneMapping");

                    b.Property<int>("LanesInPool");

                    b.Property<int>("LengthsCountDirection");

                    b.Property<bool>("MissedTouchWarning");

                    b.Property<int>("ModuleOrder");

                    b.Property<int>("ModulesUsed");

                    b.Property<int>("NameCasing");

                    b.Property<int>("NameFormat");

                    b.Property<string>("NearEndAdvancedLaneMappingString");

                    b.Property<int>("NearEndCableHarnessLaneMapping");

                    b.Property<long>("NearEndPadDelayTicks");

                    b.Property<int>("NearEndPrimaryFinish");

                    b.Property<int>("NearEndRelayJudgingDevice");

                    b.Property<int>("OddLengthRaceStartEnd");

                    b.Property<bool>("OnlyUseBackstrokeStartReactionForBackstrokeEvents");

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

                    // Same default mechanism as SerialCourseConfigIdsString on Session: a null
                    // value at insert is left out and the database default is stored.
                    b.Property<string>("ScoreboardSingleLineModuleListString")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValue("");

                    b.Property<int>("ScoreboardSingleLineStepCount");

                    b.Property<long>("ScoreboardSingleLineStepTimeTicks");

                    b.Property<int>("ScoreboardSplits");

                    b.Property<int>("SessionId");

                    b.Property<bool>("ShowSecondsOnTimeOfDay");

                    b.Property<bool>("ShowStartReactionTimes");

                    b.Property<long>("SplitDisplayTimeTicks1");

                    b.Property<long>("SplitDisplayTimeTicks2");

                    b.Property<int>("TimingResolution");

                    b.Property<bool>("Use24HourClock");

                    b.HasKey("Id");

                    // Unique, so a second settings row for the same session is rejected by the
                    // database.
                    b.HasIndex("SessionId")
                        .IsUnique();

                    b.ToTable("SessionSpecificSettings");
                });

            // The single settings entity; several properties carry database defaults.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("AutomaticallyAdjustLaneMalfunction");

                    b.Property<long>("BackupButtonAdjustmentTicks");

                    b.Property<long>("BackupComparisonIntervalTicks");

                    b.Property<byte>("BeeperVolume");

                    // Properties with a database default are left out of an INSERT when they still
                    // hold their CLR default, and the database value is stored instead. For
                    // example, a new row whose BlackDiamondOutputProtocol is still 0 is stored as
                    // 1, and a FarEndCableHarnessEnd still at 0 is stored as 2.
                    b.Property<int>("BlackDiamondOutputProtocol")
                        .HasDefaultValue(1);

                    // A default of null on a nullable int gives the same stored value as having no
                    // default at all.
                    b.Property<int?>("BlackDiamondPrimaryPool")
                        .HasDefaultValue((int?)null);

                    b.Property<int>("BlueSquareOutputProtocol")
                        .HasDefaultValue(1);

                    b.Property<int?>("BlueSquarePrimaryPool")
                        .HasDefaultValue((int?)null);

                    b.Property<bool>("ClearLanesOnNextRace");

                    b.Property<string>("DefaultAlwaysOffLanesString");

                    b.Property<long>("DefaultDefaultScoreboardPhasingTimeTicks");

                    b.Property<int>("DefaultFarEndCableHarnessLaneMapping");

                    b.Property<int>("DefaultFarEndLaneMapping");

                    b.Property<int>("DefaultFirstLane");

                    b.Property<int>("DefaultLaneMapping");

                    b.Property<int>("DefaultLanesInPool");

                    b.Property<int>("DefaultNearEndCableHarnessLaneMapping");

                    b.Property<int>("DefaultPoolLength");

                    b.Property<int>("DefaultPoolUnit");

                    b.Property<bool>("DefaultScoreboardPhasingEnabled");

                    b.Property<bool>("DefaultScoreboardSingleLineIncludePlaceOrder");

                    b.Property<string>("DefaultScoreboardSingleLineModuleListString");

                    b.Property<int>("DefaultScoreboardSingleLineStepCount");

                    b.Property<long>("DefaultScoreboardSingleLineStepTimeTicks");

                    b.Property<bool>("DisableStartReactionForBackstroke");

                    b.Property<bool>("EmulateTenLaneNumber");

                    b.Property<bool>("EnableWireless");

                    b.Property<int>("EvenLengthRaceStartEnd");

                    b.Property<string>("FarEndAdvancedLaneMappingString");

                    b.Property<int>("FarEndCableHarnessEnd")
                        .HasDefaultValue(2);

                    b.Property<int?>("FarEndCableHarnessPool")
                        .HasDefaultValue((int?)1);

                    b.Property<long>("FarEndPadDelayTicks");

                    b.Property<int>("FarEndPrimaryFinish");

                    b.Property<int>("FarEndRelayJudgingDevice");

                    b.Property<int>("GoverningBody");

                    b.Property<int>("LengthsCountDirection");

                    // Matches the defaultValue 0 given to the AddColumn call in Up; since 0 is
                    // also the CLR default for int, a new row without an explicit value stores 0
                    // either way.
                    b.Property<int>("MMAlphaUdpServiceMode")
                        .HasDefaultValue(0);

                    b.Property<bool>("MissedTouchWarning");

                    b.Property<int>("ModuleOrder");

                    b.Property<int>("ModulesUsed");

                    b.Property<int>("NameCasing");

                    b.Property<int>("NameFormat");

                    b.Property<string>("NearEndAdvancedLaneMappingString");

                    b.Property<int>("NearEndCableHarnessEnd")
                        .HasDefaultValue(1);

                    b.Property<int?>("NearEndCableHarnessPool")
                        .HasDefaultValue((int?)1);

                    b.Property<long>("NearEndPadDelayTicks");

                    b.Property<int>("NearEndPrimaryFinish");

                    b.Property<int>("NearEndRelayJudgingDevice");

                    b.Property<int>("OddLengthRaceStartEnd");

                    b.Property<bool>("OnlyUseBackstrokeStartReactionForBackstrokeEvents");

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

                    b.Property<long>("SplitDisplayTimeTicks1");

                    b.Property<long>("SplitDisplayTimeTicks2");

                    // Same default handling as the other defaulted properties: a value still at 0
                    // when the row is inserted is stored as 1.
                    b.Property<int>("TimerStartInputEnd")
                        .HasDefaultValue(1);

                    b.Property<int?>("TimerStartInputPool")
                        .HasDefaultValue((int?)1);

                    b.Property<int?>("TimerStartInputSpeedLightSegment")
                        .HasDefaultValue((int?)null);

                    b.Property<int>("TimingResolution");

                    b.Property<bool>("Use24HourClock");

                    b.Property<byte>("WirelessChannel");

                    b.Property<byte>("WirelessPan");

                    b.HasKey("Id");

                    b.ToTable("SwimmingSettings");
                });

            // Relationship declarations begin here. Deleting a team deletes its athletes through
            // this cascade.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                        .WithMany("Athletes")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    // Restrict means an athlete still referenced by a lane cannot be deleted until
                    // that lane's AthleteId is cleared or the lane is removed; WithMany has no
                    // collection, so Athlete has no list of its lanes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting a heat deletes its lanes, and through the cascades below, their
                    // split times and relay athletes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "SwimHeat")
                        .WithMany("Lanes")
                        .HasForeignKey("SwimHeatId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    // Deleting a meet deletes its record tags.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("RecordTags")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    // Deleting an event deletes its record times.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("RecordTimes")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
                {
                    // Same Restrict rule as on Lane: an athlete referenced by a relay athlete row
                    // cannot be deleted while that reference stands.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Relay athlete rows go with their lane when the lane is deleted; rows with a
                    // null LaneId are unaffected.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("RelayAthletes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascades chain from here: deleting a SwimMeet deletes its Sessions, which deletes
            // their SwimEvents, SwimHeats, Lanes and each lane's SplitTimes and RelayAthletes, and
            // also the session's StartLists with their StartListLanes and its
            // SessionSpecificSettings.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Sessions")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    // Deleting a lane deletes all its split times.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("SplitTimes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Restrict on the self-reference: a split that another split names as its
                    // PreviousSplitId cannot be deleted until that other split is changed or
                    // removed.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                        .WithMany()
                        .HasForeignKey("PreviousSplitId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
                {
                    // No navigation name is given on StartList, only the StartLists collection on
                    // Session; the cascade matches the one Up puts on
                    // FK_StartLists_Sessions_SessionId.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session")
                        .WithMany("StartLists")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartListLane", b =>
                {
                    // Exposes the lanes as a Lanes collection on StartList; the cascade matches
                    // FK_StartListLanes_StartLists_StartListId in Up.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList")
                        .WithMany("Lanes")
                        .HasForeignKey("StartListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    // Both self-references use Restrict, so deleting one event never deletes the
                    // events linked to it as segments; the reference must be cleared first.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "NextSegment")
                        .WithMany()
                        .HasForeignKey("NextSegmentEventId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "PreviousSegment")
                        .WithMany()
                        .HasForeignKey("PreviousNextSegmentEventId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting a session deletes its events, which carries on to their heats and
                    // record times.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithMany("Events")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    // PerformanceMetrics is the principal and SwimHeat holds the key, so deleting
                    // a metrics row deletes the heat using it, while deleting a heat leaves its
                    // metrics row in place.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                        .WithOne("SwimHeat")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting an event deletes its heats and, through the lane cascade,
                    // everything recorded in them.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("Heats")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
                {
                    // Deleting a meet deletes its teams, and each team's athletes through the
                    // Athlete relationship above.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Teams")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    // Deleting the settings row deletes its scoreboard mappings; no navigation
                    // back to SwimmingSettings is declared.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
                {
                    // Deleting a session's settings deletes its own scoreboard mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SessionSpecificSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    // One-to-one with Session, with the key on the settings side: deleting a
                    // session deletes its settings row, and the unique SessionId index keeps it to
                    // at most one.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithOne("Settings")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", "SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
