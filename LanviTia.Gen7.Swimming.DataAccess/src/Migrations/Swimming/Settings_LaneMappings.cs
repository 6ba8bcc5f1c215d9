/*
 * Schema migration for SwimmingContext that adds far-end lane mapping settings and a backstroke
 * start-reaction switch. Up adds two non-null columns to SwimmingSettings and one to Sessions, and
 * seeds each with 0 or false so that existing rows stay valid. Down drops the same three columns,
 * and any values stored in them are lost. BuildTargetModel records the whole entity model as it
 * stands once Up has run. It first declares each entity's properties, keys, indexes and table,
 * then wires the relationships in a second pass. Entities are named by string, so this snapshot
 * keeps describing this step even after the entity classes change.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.DataAccess;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    /// <summary>
    /// Binds the migration to SwimmingContext, so the EF Core tools pick it up only when that
    /// context is being migrated.
    /// </summary>
    [DbContext(typeof(SwimmingContext))]
    [Migration("20170724153133_Settings_LaneMappings")]
    public class Settings_LaneMappings : Migration
    {
        /// <summary>
        /// Reverses Up by removing all three columns it added. After a Down and a fresh Up, the
        /// columns come back holding 0 or false, not the values they had before.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The three drops do not depend on one another. Each one removes exactly one column
            // that Up created, so the two methods must keep naming the same columns and tables.
            migrationBuilder.DropColumn(
                name: "DefaultFarEndLaneMapping",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "DisableStartReactionForBackstroke",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "FarEndLaneMapping",
                table: "Sessions");
        }

        /// <summary>
        /// Adds the new columns as non-nullable. A default value is required so the database can
        /// fill rows that already exist in SwimmingSettings and Sessions at the moment the column
        /// is created.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing settings rows get 0 for DefaultFarEndLaneMapping. It sits next to
            // DefaultLaneMapping in the target model below, and both are stored as int.
            migrationBuilder.AddColumn<int>(
                name: "DefaultFarEndLaneMapping",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: 0);

            // Existing settings rows get false here, so the start-reaction behaviour for
            // backstroke stays as it was until a row is changed.
            migrationBuilder.AddColumn<bool>(
                name: "DisableStartReactionForBackstroke",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: false);

            // Each existing session gets 0, the same starting value as the settings default added
            // above. This keeps the per-session column and the settings column consistent for rows
            // created before this migration.
            migrationBuilder.AddColumn<int>(
                name: "FarEndLaneMapping",
                table: "Sessions",
                nullable: false,
                defaultValue: 0);
        }

        /// <summary>
        /// Describes the full model after this migration: every table, column type, key, index and
        /// foreign key. The second group of Entity calls, starting with Athlete's relationship,
        /// reopens entity types declared earlier. That pass only adds relationships, because every
        /// entity it refers to has to be declared first.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Stores the EF Core product version that this model snapshot was built against, as a
            // model annotation.
            modelBuilder
                .HasAnnotation("ProductVersion", "1.1.2");

            // Each Entity block maps one entity, named by its full type name string, to a table.
            // Every block gives the table an Id key whose value the database generates on insert.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AthleteStatus");

                    b.Property<string>("FamilyName");

                    b.Property<int>("Gender");

                    b.Property<string>("GivenName");

                    // TeamId is a plain int, so it is non-null and every athlete needs a team. It
                    // is indexed below and becomes the foreign key to Team in the relationship
                    // pass.
                    b.Property<int>("TeamId");

                    b.Property<bool>("UseEastAsianNameOrder");

                    b.HasKey("Id");

                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

            // A lane holds one swimmer's result in one heat. Its times are kept as nullable long
            // tick counts, so a missing time is stored as null rather than 0.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // AthleteId is nullable, so a lane can exist without an athlete assigned. The
                    // relationship pass makes it an optional foreign key.
                    b.Property<int?>("AthleteId");

                    b.Property<int>("AthleteStatus");

                    // BackupA, BackupB and BackupC each have a matching Discard flag, IsManual
                    // flag and Original copy further down. WatchA, WatchB and WatchC have Discard
                    // flags only.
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

                    // OfficialFinishTimeTicks and StartReactionTicks also have Original
                    // counterparts. A value can therefore be overwritten while the first recorded
                    // value stays stored beside it.
                    b.Property<long?>("OfficialFinishTimeTicks");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalOfficialFinishTimeTicks");

                    b.Property<long?>("OriginalStartReactionTicks");

                    // Both places are nullable, so a lane with no placing stores null rather than
                    // a sentinel number.
                    b.Property<int?>("PlaceInEvent");

                    b.Property<int?>("PlaceInHeatNumber");
 
                    b.Property<decimal?>("PointsScored");

                    b.Property<long?>("StartReactionTicks");

                    // SwimHeatId is non-null, so every lane belongs to a heat. Deleting that heat
                    // cascades to its lanes, as set in the relationship pass.
                    b.Property<int>("SwimHeatId");

                    b.Property<long?>("WatchATimeTicks");

                    b.Property<long?>("WatchBTimeTicks");

                    b.Property<long?>("WatchCTimeTicks");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("SwimHeatId");

                    b.ToTable("Lanes");
                });

            // PerformanceMetrics has no foreign key of its own. The one-to-one link to SwimHeat is
            // held on the SwimHeat side, through PerformanceMetricsId.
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

                    // These four counters are long, while most other metrics are int and the two
                    // Uart0 values are single bytes, so each column's range follows its property
                    // type.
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

            // RecordTag is the one entity mapped to a singular table name, RecordTag. Each row
            // belongs to a meet through the non-null SwimMeetId.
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

            // RecordTime hangs off a SwimEvent instead of a meet. Its TimeTicks is nullable, so an
            // entry can exist without a time.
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

            // Both foreign keys are nullable. Removing the lane cascades to its relay athletes,
            // while the link to Athlete has no delete behaviour set here.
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

            // Sessions now carries FarEndLaneMapping alongside LaneMapping, matching the column
            // that Up adds to this table.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlwaysOffLanesString");

                    b.Property<int>("DayOfMeet");

                    // This is the property the Up method creates in Sessions. The model and the
                    // migration have to agree on its name and int type.
                    b.Property<int>("FarEndLaneMapping");

                    b.Property<int>("FirstLane");

                    b.Property<int>("LaneMapping");

                    b.Property<int>("LanesInPool");

                    b.Property<int>("PoolLength");

                    b.Property<int>("PoolUnit");

                    // SerialConfigId is a nullable int with no relationship or index configured in
                    // this model.
                    b.Property<int?>("SerialConfigId");

                    b.Property<int>("SessionNumber");

                    b.Property<DateTime?>("StartTime");

                    b.Property<int>("SwimMeetId");

                    b.Property<string>("Tag");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("Sessions");
                });

            // A split records a time for one length of a lane. PreviousSplitId links splits into a
            // chain, so a split can point to the one before it.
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

                    // The property is int? in the class, but IsRequired makes the column non-null.
                    // Every split must therefore belong to a lane.
                    b.Property<int?>("LaneId")
                        .IsRequired();

                    b.Property<int>("Length");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalPadTimeTicks");

                    b.Property<long?>("OriginalRelayTimeTicks");

                    b.Property<long?>("PadTimeTicks");

                    // PreviousSplitId is nullable, so the first split in a chain can store null
                    // here. This self-reference has no cascade, so deleting a split does not
                    // remove the splits that point to it.
                    b.Property<int?>("PreviousSplitId");

                    b.Property<long?>("RelayTimeTicks");

                    b.Property<DateTime>("SplitAddTime");

                    b.HasKey("Id");

                    b.HasIndex("LaneId");

                    b.HasIndex("PreviousSplitId");

                    b.ToTable("SplitTimes");
                });

            // A swim event belongs to a session and can link to other events as segments. The
            // links go through NextSegmentEventId and PreviousNextSegmentEventId.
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

                    // Both segment keys are nullable and indexed. They point back into SwimEvents,
                    // so an event with no linked segment stores null.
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

            // A heat carries many of the same race fields as SwimEvent, such as distance, stroke,
            // pool length and relay settings. It is stored per heat alongside its SwimEventId.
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

                    // IsRequired turns the nullable int into a non-null column. Together with the
                    // unique index below, it ties each heat to exactly one PerformanceMetrics row,
                    // and no row is shared by two heats.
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

                    // The unique index enforces the one-to-one link. A second heat that points at
                    // an already-used metrics row is rejected by the database.
                    b.HasIndex("PerformanceMetricsId")
                        .IsUnique();

                    b.HasIndex("SwimEventId");

                    b.ToTable("SwimHeats");
                });

            // SwimMeet is the root of the cascade chains. Deleting a meet removes its sessions,
            // then their events, heats, lanes, splits and relay athletes, as well as its teams,
            // their athletes and its record tags.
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

                    b.Property<string>("Location");

                    b.Property<string>("RelayPointsString");

                    b.Property<DateTime?>("StartDate");

                    b.Property<string>("Title");

                    b.HasKey("Id");

                    b.ToTable("SwimMeets");
                });

            // Each team belongs to one meet, and deleting the team cascades to the athletes that
            // reference it.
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

            // ScoreboardMapping lives in the Settings namespace. Its link to SwimmingSettings has
            // no navigation on this side, only the ScoreboardMappings collection on the settings
            // entity.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    // The CLR type is int?, but the column is non-null, so every mapping must
                    // belong to a settings row.
                    b.Property<int?>("SwimmingSettingsId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMappings");
                });

            // The settings table now includes DefaultFarEndLaneMapping and
            // DisableStartReactionForBackstroke, the two columns that Up adds to it.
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

                    // This property and DisableStartReactionForBackstroke below must match the
                    // names and types used in Up and Down. Otherwise the next model comparison
                    // would see a difference.
                    b.Property<int>("DefaultFarEndLaneMapping");

                    b.Property<int>("DefaultFirstLane");

                    b.Property<int>("DefaultLaneMapping");

                    b.Property<int>("DefaultLanesInPool");

                    b.Property<int>("DefaultPoolLength");

                    b.Property<int>("DefaultPoolUnit");

                    b.Property<bool>("DisableStartReactionForBackstroke");

                    b.Property<bool>("EmulateTenLaneNumber");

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

            // Relationship pass. Each HasOne names the principal type and its navigation, WithMany
            // or WithOne names the inverse, and HasForeignKey picks a property declared in the
            // first pass.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                        .WithMany("Athletes")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    // Optional link, since AthleteId is nullable. WithMany has no collection, so
                    // Athlete exposes no list of lanes. No OnDelete is set, so the default for an
                    // optional relationship applies.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId");

                    // Cascade: deleting a heat deletes all of its lanes, and through them their
                    // splits and relay athletes.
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

            // Record times depend on their event. Removing a SwimEvent removes its RecordTimes
            // rows.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("RecordTimes")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
                {
                    // As with Lane, the athlete link is optional and one-way, with no collection
                    // on Athlete.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId");

                    // A lane owns its relay athletes through the RelayAthletes collection, and
                    // deleting the lane deletes them.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("RelayAthletes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Sessions")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    // Cascade from lane to splits. With LaneId required, a split cannot be left
                    // without its lane.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("SplitTimes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Self-reference with no collection and no OnDelete, so each split sees only
                    // its previous split and never the splits that follow it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                        .WithMany()
                        .HasForeignKey("PreviousSplitId");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    // Two separate one-way self-references on SwimEvent. Neither has a collection
                    // or a cascade, so deleting one segment does not delete the event it links to.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "NextSegment")
                        .WithMany()
                        .HasForeignKey("NextSegmentEventId");

                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "PreviousSegment")
                        .WithMany()
                        .HasForeignKey("PreviousNextSegmentEventId");

                    // The Events collection on Session is the owner. Deleting a session cascades
                    // to its events and from there to heats and lanes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithMany("Events")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    // PerformanceMetrics is the principal, because the foreign key is on SwimHeat.
                    // Deleting a metrics row therefore deletes its heat, and not the other way
                    // round.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                        .WithOne("SwimHeat")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting an event deletes its heats, which continues the cascade down to
                    // lanes.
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
                    // The principal is named by type only, with no navigation property on
                    // ScoreboardMapping. The foreign key is SwimmingSettingsId, and deleting a
                    // settings row removes its scoreboard mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
