/*
 * Moves the SwimmingContext database schema forward one step by adding a non-null boolean
 * IsArchived column to the SwimMeets table, and back again by dropping that column. EF Core calls
 * Up when this migration is applied and Down when it is reverted, in the order set by the
 * migration ID, so Down must undo exactly what Up does. BuildTargetModel describes the whole model
 * as it stands once Up has run: every table, column, key, index and relationship, with each
 * relationship's delete behavior. It names entities by strings rather than types. Its SwimMeet
 * entry already lists IsArchived, which keeps the described model in step with the schema change.
 */
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Settings;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    /// <summary>
    /// DbContext ties this migration to SwimmingContext, so only that context's migrations pick it
    /// up. EF Core sorts migrations by the Migration ID to decide what runs before and after this
    /// one, and records that ID once the migration is applied. Renaming the ID changes the order,
    /// and databases that stored the old ID would then treat this migration as new and unapplied.
    /// </summary>
    [DbContext(typeof(SwimmingContext))]
    [Migration("20190218205339_AddedIsArchivedToMeet")]
    public class AddedIsArchivedToMeet : Migration
    {
        /// <summary>
        /// Reverts Up by removing the column, which discards every archive flag stored in it.
        /// Example: if two of five meets were archived, running Down and then Up again leaves all
        /// five with IsArchived set to false.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column and table names must match the ones Up uses exactly. Otherwise the drop
            // targets a column that does not exist and the revert fails partway through the
            // migration.
            migrationBuilder.DropColumn(
                name: "IsArchived",
                table: "SwimMeets");
        }

        /// <summary>
        /// Applies the change. The column is added as non-nullable, so rows already in SwimMeets
        /// need a value at the moment it is created. Example: a database that already holds three
        /// meets ends up with IsArchived set to false on all three.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default is what lets a non-null column be added to a table that already has
            // rows, because each existing meet is filled with false. Keep nullable and
            // defaultValue in agreement with the bool property listed for SwimMeet in
            // BuildTargetModel below.
            migrationBuilder.AddColumn<bool>(
                name: "IsArchived",
                table: "SwimMeets",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Describes the model EF Core should assume once this migration has run. Entities, keys
        /// and relationships are named by strings, so this description does not depend on the
        /// current shape of the entity classes. A later change to those classes therefore does not
        /// alter what this migration describes. Editing this method without a matching schema
        /// change leaves the described model out of step with the database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Adds a tooling version annotation to the model. It is metadata only and creates no
            // table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "1.1.2");

            // Each athlete belongs to one team through TeamId. The index on TeamId backs the
            // foreign key that the relationship block further down declares, and that block gives
            // it a cascade delete.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // ValueGeneratedOnAdd on the integer key means the database assigns Id when a
                    // row is inserted, so new rows are saved without one. Every entity in this
                    // method declares its Id the same way.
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

            // Each Lane row needs a SwimHeatId, while its AthleteId may be null, so a lane can
            // exist with no athlete. Its times are nullable long columns whose names end in Ticks,
            // so each one may be absent on its own. The Watch, Backup, Original and Discard
            // columns come in sets lettered A, B and C, each set stored as separate columns.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // Nullable foreign key. The Athlete relationship declared below for lanes is
                    // optional and sets no OnDelete, unlike the cascading SwimHeat link.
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

                    // Values and their Original counterparts, such as OfficialFinishTimeTicks and
                    // OriginalOfficialFinishTimeTicks, are separate nullable columns. Writing one
                    // never changes the other at the database level.
                    b.Property<long?>("OfficialFinishTimeTicks");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalOfficialFinishTimeTicks");

                    b.Property<long?>("OriginalStartReactionTicks");

                    b.Property<int?>("PlaceInEvent");

                    b.Property<int?>("PlaceInHeatNumber");

                    // PointsScored is the only decimal column on Lane and, like the place columns
                    // around it, may be null.
                    b.Property<decimal?>("PointsScored");

                    b.Property<long?>("StartReactionTicks");

                    b.Property<int>("SwimHeatId");

                    b.Property<long?>("WatchATimeTicks");

                    b.Property<long?>("WatchBTimeTicks");

                    b.Property<long?>("WatchCTimeTicks");

                    // The two indexes below back the AthleteId and SwimHeatId foreign keys that
                    // the relationship blocks further down declare.
                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("SwimHeatId");

                    b.ToTable("Lanes");
                });

            // PerformanceMetrics has no foreign key of its own. The link runs from
            // SwimHeat.PerformanceMetricsId, and the unique index there allows at most one heat
            // per metrics row.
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

                    // The bus-delay columns and MoreThanOneTickInMainLoopCounter are long, most
                    // buffer figures are int, and the two Uart0 columns are byte. A value written
                    // to any of them must fit the type chosen for that column.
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

            // RecordTag maps to a table named RecordTag, not to a plural name like most tables
            // here. Each ToTable name must match the database table as it exists.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Code");

                    b.Property<bool>("IsTimeStandard");

                    b.Property<int>("Order");

                    // Each record tag belongs to one meet. Deleting the meet removes its tags
                    // through the cascade declared below.
                    b.Property<int>("SwimMeetId");

                    b.Property<bool>("UsedForScoreboard");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("RecordTag");
                });

            // RecordTime hangs off a SwimEvent rather than off the meet. TimeTicks is nullable, so
            // a record entry can be stored without a time.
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

            // RelayAthlete links an athlete to a lane at an ExchangePosition. AthleteId and LaneId
            // are both nullable here. The Lane link cascades, so removing a lane removes its relay
            // athletes. The Athlete link sets no OnDelete.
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

            // A Session belongs to a meet and carries its own pool layout columns. A
            // SessionSpecificSettings row attaches to it one-to-one, which the unique index on
            // SessionId enforces.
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

                    // ValueGeneratedOnAdd together with HasDefaultValue lets the database supply
                    // this column on insert whenever the entity holds the CLR default. Example: a
                    // new session saved with this string left null gets "0,0,0,0" from the
                    // database.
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

            // Split rows form a chain within a lane. LaneId ties each split to its lane, and
            // PreviousSplitId is a nullable self-reference to another split, so a split may have
            // no predecessor. Both keys are indexed.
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

                    // The CLR type is int?, but IsRequired makes the column non-null, so a split
                    // cannot be saved without a lane. SwimHeat.PerformanceMetricsId and the two
                    // scoreboard mapping foreign keys use the same pairing.
                    b.Property<int?>("LaneId")
                        .IsRequired();

                    b.Property<int>("Length");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalPadTimeTicks");

                    b.Property<long?>("OriginalRelayTimeTicks");

                    b.Property<long?>("PadTimeTicks");

                    b.Property<int?>("PreviousSplitId");

                    b.Property<long?>("RelayTimeTicks");

                    // SplitAddTime is a non-nullable DateTime, unlike the tick columns, so every
                    // split row must carry one.
                    b.Property<DateTime>("SplitAddTime");

                    b.HasKey("Id");

                    b.HasIndex("LaneId");

                    b.HasIndex("PreviousSplitId");

                    b.ToTable("SplitTimes");
                });

            // SwimEvent belongs to a session. It can point at other events through
            // NextSegmentEventId and PreviousNextSegmentEventId. Both are nullable, indexed
            // self-references, and the event on the other end gets no collection for either.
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

            // SwimHeat has its own columns for distance, stroke, gender, age limits, pool, round
            // and options, which also appear on SwimEvent. These are stored per heat, separately
            // from the event row.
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

                    // Required despite int?, so every heat must point at a PerformanceMetrics row.
                    // That row has to exist, or be saved in the same batch, before the heat is
                    // inserted.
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

                    // The unique index allows at most one heat per metrics row, which is what
                    // makes this relationship one-to-one rather than one-to-many.
                    b.HasIndex("PerformanceMetricsId")
                        .IsUnique();

                    b.HasIndex("SwimEventId");

                    b.ToTable("SwimHeats");
                });

            // This is the entity the migration changes. Listing IsArchived here keeps the target
            // model in agreement with the column that Up adds.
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

                    // Matches the column added by Up: a plain bool, so it maps to the non-null
                    // column. Removing this line while keeping Up would describe a model that
                    // lacks a column the database has.
                    b.Property<bool>("IsArchived");

                    b.Property<string>("Location");

                    b.Property<string>("RelayPointsString");

                    b.Property<DateTime?>("StartDate");

                    b.Property<string>("Title");

                    b.HasKey("Id");

                    b.ToTable("SwimMeets");
                });

            // Teams belong to a meet and own their athletes. Deleting a meet removes its teams,
            // and through the Athlete cascade below, their athletes as well.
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

            // ScoreboardMapping rows are tied to SwimmingSettings.
            // SessionSpecificScoreboardMapping below has the same columns but is tied to
            // SessionSpecificSettings instead.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    // MappedModule is nullable, so a channel can be stored with no module mapped
                    // to it.
                    b.Property<int?>("MappedModule");

                    b.Property<int?>("SwimmingSettingsId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMappings");
                });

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

            // Holds many of the same settings columns as SwimmingSettings, but in a separate table
            // with one row per session, enforced by the unique index on SessionId. A change to one
            // table does not carry over to the other in the database.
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

                    b.Property<int>("FarEndCableHarnessLaneMapping");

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

                    b.Property<int>("NearEndCableHarnessLaneMapping");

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

                    // Uses the same insert-time database default pattern as
                    // SerialCourseConfigIdsString: leaving the string null on a new row lets the
                    // database supply the value.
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

                    b.HasIndex("SessionId")
                        .IsUnique();

                    b.ToTable("SessionSpecificSettings");
                });

            // SwimmingSettings has no foreign key of its own. ScoreboardMappings is the only table
            // that points at it.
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

            // The blocks from here on add relationships to entities whose columns are listed
            // above. Each foreign key they name must match a column given there. Team to Athlete
            // is one-to-many with cascade, so deleting a team deletes its athletes.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                        .WithMany("Athletes")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a heat deletes its lanes through the cascade below. The later cascades then
            // remove the lanes' splits and relay athletes too.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    // WithMany with no name means Athlete has no collection of lanes, so the
                    // navigation exists only on Lane. No OnDelete is set, so deleting an athlete
                    // does not cascade to lanes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId");

                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "SwimHeat")
                        .WithMany("Lanes")
                        .HasForeignKey("SwimHeatId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    // Worked cascade from one meet: deleting the SwimMeet removes its Sessions,
                    // RecordTags and Teams. Each session then removes its SwimEvents and its
                    // SessionSpecificSettings, and each event removes its Heats and RecordTimes.
                    // Each heat removes its Lanes, and each lane removes its SplitTimes and
                    // RelayAthletes. Each team removes its Athletes, and each settings row removes
                    // its scoreboard mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("RecordTags")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    // Deleting an event removes its record times, together with the heats cascaded
                    // further down.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("RecordTimes")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
                {
                    // Optional link with no inverse collection on Athlete and no OnDelete,
                    // matching the Athlete link on Lane.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId");

                    // Lane to RelayAthlete cascades, so removing a lane removes the relay athletes
                    // that point at it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("RelayAthletes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    // Meet to Session cascades, the first step of the chain that reaches down to
                    // splits.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Sessions")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    // Lane to SplitTime cascades, so deleting a lane removes every split that
                    // names it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("SplitTimes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Self-reference without cascade and without an inverse collection. Deleting a
                    // split does not remove the splits whose PreviousSplitId points at it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                        .WithMany()
                        .HasForeignKey("PreviousSplitId");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    // Both segment links are self-references declared with WithMany and no
                    // cascade. Deleting an event does not remove the events it points at, nor the
                    // events that point at it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "NextSegment")
                        .WithMany()
                        .HasForeignKey("NextSegmentEventId");

                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "PreviousSegment")
                        .WithMany()
                        .HasForeignKey("PreviousNextSegmentEventId");

                    // Session to SwimEvent cascades, so deleting a session removes its events and,
                    // in turn, their heats.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithMany("Events")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    // PerformanceMetrics is the principal here. Deleting a metrics row deletes its
                    // heat, while deleting a heat leaves its metrics row in place. On a
                    // one-to-one, HasForeignKey takes the dependent type name to say which side
                    // holds the key.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                        .WithOne("SwimHeat")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Event to heat cascades, so removing an event removes its heats, their lanes
                    // and the lanes' splits.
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
                    // HasOne with no navigation name, so ScoreboardMapping has only the
                    // SwimmingSettingsId key and no property pointing at its settings. Deleting
                    // the settings row deletes its mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
                {
                    // Same shape as the ScoreboardMapping link above, tied to
                    // SessionSpecificSettings. Deleting a session's settings row deletes its
                    // mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SessionSpecificSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    // One-to-one from Session to its Settings, with the key held on
                    // SessionSpecificSettings. Deleting a session deletes its settings row, which
                    // then cascades to that row's scoreboard mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithOne("Settings")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", "SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
