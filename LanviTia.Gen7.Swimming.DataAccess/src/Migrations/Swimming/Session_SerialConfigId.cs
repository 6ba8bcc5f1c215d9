/*
 * An Entity Framework Core migration that adds a nullable integer column, SerialConfigId, to the
 * Sessions table. Up adds the column and Down drops it again. BuildTargetModel describes the whole
 * model as it stands once Up has run: every entity with its columns, keys and indexes, then every
 * relationship with its delete behavior. The attributes on the class bind it to SwimmingContext
 * and give the id that the migrations runner sorts and records.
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
    /// The DbContext attribute makes the migrations tooling apply this class only for
    /// SwimmingContext. The Migration attribute gives the id that EF sorts migrations by and writes
    /// to its history table once Up succeeds, so renaming the id makes an already-applied database
    /// see this as a new migration.
    /// </summary>
    [DbContext(typeof(SwimmingContext))]
    [Migration("20170509154656_Session_SerialConfigId")]
    public class Session_SerialConfigId : Migration
    {
        /// <summary>
        /// Down undoes Up by removing the column, and every SerialConfigId value stored by then is
        /// lost. If the migration is rolled back and applied again, every Sessions row comes back
        /// with NULL in that column.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Name and table must match the ones Up uses exactly, or the drop targets a column
            // that does not exist.
            migrationBuilder.DropColumn(
                name: "SerialConfigId",
                table: "Sessions");
        }

        /// <summary>
        /// Up only adds a column. It adds no index and no foreign key, which matches the Session
        /// entity below, where SerialConfigId has neither.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // nullable: true lets rows already in Sessions take NULL, so no default value is
            // needed. For example, a database holding three sessions ends up with three rows whose
            // SerialConfigId is NULL. The int column type pairs with the int? property declared
            // for Session in the target model.
            migrationBuilder.AddColumn<int>(
                name: "SerialConfigId",
                table: "Sessions",
                nullable: true);
        }

        /// <summary>
        /// EF uses this as the migration's target model. It has to agree with the schema that Up
        /// leaves behind, so the Session entity here carries SerialConfigId as int?. Entities are
        /// named by string rather than by CLR type, so this description stays fixed even if the
        /// model classes change later.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The annotation records the EF Core version that produced this model; it does not
            // change the schema.
            modelBuilder
                .HasAnnotation("ProductVersion", "1.1.1");

            // Each entity block lists the key first and then the remaining properties in
            // alphabetical order. TeamId is a non-nullable int, so every athlete must belong to a
            // team; the relationship itself is set up in the second group of blocks further down.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // ValueGeneratedOnAdd makes the database assign Id on insert. The same pattern
                    // is used for the Id of every entity in this model.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AthleteStatus");

                    b.Property<string>("FamilyName");

                    b.Property<int>("Gender");

                    b.Property<string>("GivenName");

                    b.Property<int>("TeamId");

                    b.Property<bool>("UseEastAsianNameOrder");

                    b.HasKey("Id");

                    // Each foreign key column gets its own non-unique index, so looking up all
                    // athletes of one team does not scan the table.
                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

            // Lane holds one swimmer's result in one heat. Each time is stored as a nullable long
            // count of ticks, so a lane row can exist before any time is recorded. The Original
            // columns keep a value next to its current one, and the Discard and IsManual flags are
            // stored one per time source.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // AthleteId is nullable, so a lane can exist with no athlete assigned; it
                    // still has its lane number and its heat.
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

                    // PointsScored is a nullable decimal, separate from the integer place columns,
                    // so scored points are not limited to whole numbers.
                    b.Property<decimal?>("PointsScored");

                    b.Property<long?>("StartReactionTicks");

                    // SwimHeatId is a non-nullable int, so every lane must belong to a heat;
                    // deleting that heat deletes the lane through the cascade set up below.
                    b.Property<int>("SwimHeatId");

                    b.Property<long?>("WatchATimeTicks");

                    b.Property<long?>("WatchBTimeTicks");

                    b.Property<long?>("WatchCTimeTicks");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("SwimHeatId");

                    b.ToTable("Lanes");
                });

            // PerformanceMetrics has no foreign key of its own. It is linked one-to-one from
            // SwimHeat through SwimHeat.PerformanceMetricsId, which has a unique index.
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

                    // These four delay counters are long while most of the other counters are int,
                    // so the column types differ within this table.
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

                    // byte properties map to the provider's single-byte column type, so values
                    // outside 0 to 255 cannot be stored in these columns.
                    b.Property<byte>("Uart0OutBufferQty");

                    b.Property<byte>("Uart0OutFilling");

                    b.HasKey("Id");

                    b.ToTable("PerformanceMetrics");
                });

            // This entity maps to a table named RecordTag, singular, unlike most tables here. Any
            // raw SQL has to use that exact name.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Code");

                    b.Property<bool>("IsTimeStandard");

                    b.Property<int>("Order");

                    // SwimMeetId is required, so each tag belongs to one meet; deleting the meet
                    // removes its tags.
                    b.Property<int>("SwimMeetId");

                    b.Property<bool>("UsedForScoreboard");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("RecordTag");
                });

            // RecordTime has the same Code, IsTimeStandard, Order and UsedForScoreboard columns as
            // RecordTag, but it hangs off a SwimEvent rather than a SwimMeet and adds a holder and
            // a nullable time.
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

            // Both foreign keys are nullable int, so a relay athlete row can exist without an
            // athlete or a lane. The lane link still cascades, so deleting a lane removes its
            // relay athletes.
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

            // Session is where this migration makes its change. Apart from SerialConfigId, its
            // columns and its SwimMeet relationship describe a schema the database already has
            // before Up runs.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AlwaysOffLanesString");

                    b.Property<int>("DayOfMeet");

                    b.Property<int>("FirstLane");

                    b.Property<int>("LaneMapping");

                    b.Property<int>("LanesInPool");

                    b.Property<int>("PoolLength");

                    b.Property<int>("PoolUnit");

                    // SerialConfigId has no index and takes part in no relationship, so the
                    // database does not check its values against any other table.
                    b.Property<int?>("SerialConfigId");

                    b.Property<int>("SessionNumber");

                    b.Property<DateTime?>("StartTime");

                    b.Property<int>("SwimMeetId");

                    b.Property<string>("Tag");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("Sessions");
                });

            // SplitTime records the intermediate times of a lane. Each split can point back to an
            // earlier split, so the splits of one lane can be followed as a chain.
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

                    // The CLR property is int?, but IsRequired makes the column non-nullable.
                    // Because of that, the Lane relationship below is required and can cascade.
                    b.Property<int?>("LaneId")
                        .IsRequired();

                    b.Property<int>("Length");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalPadTimeTicks");

                    b.Property<long?>("OriginalRelayTimeTicks");

                    b.Property<long?>("PadTimeTicks");

                    // PreviousSplitId is nullable because the first split in a chain has nothing
                    // before it. It refers to the same SplitTimes table.
                    b.Property<int?>("PreviousSplitId");

                    b.Property<long?>("RelayTimeTicks");

                    // SplitAddTime is a non-nullable DateTime, so a value is written for every
                    // split row.
                    b.Property<DateTime>("SplitAddTime");

                    b.HasKey("Id");

                    b.HasIndex("LaneId");

                    b.HasIndex("PreviousSplitId");

                    b.ToTable("SplitTimes");
                });

            // SwimEvent belongs to one Session and also has two optional links to other SwimEvent
            // rows, through NextSegmentEventId and PreviousNextSegmentEventId. Each link has its
            // own index.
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

                    // PreviousNextSegmentEventId is the foreign key behind the PreviousSegment
                    // navigation configured below, so the column name and the navigation name
                    // differ.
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

            // SwimHeat repeats many SwimEvent columns, such as Distance, Stroke, Gender and the
            // ages, so a heat row carries its own copy of them. It links to its event and to
            // exactly one metrics row.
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

                    // As with LaneId on SplitTime, the int? property becomes a non-nullable column
                    // through IsRequired, so every heat needs a metrics row.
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

                    // The unique index makes the link one-to-one: two heats cannot share the same
                    // PerformanceMetricsId.
                    b.HasIndex("PerformanceMetricsId")
                        .IsUnique();

                    b.HasIndex("SwimEventId");

                    b.ToTable("SwimHeats");
                });

            // SwimMeet has no foreign keys. It is the root that Sessions, Teams and RecordTags all
            // cascade from.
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

                    // The individual and relay points tables are stored as strings, so how they
                    // are parsed is left to code outside the schema.
                    b.Property<string>("IndividualPointsString");

                    b.Property<string>("Location");

                    b.Property<string>("RelayPointsString");

                    b.Property<DateTime?>("StartDate");

                    b.Property<string>("Title");

                    b.HasKey("Id");

                    b.ToTable("SwimMeets");
                });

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

            // ScoreboardMapping comes from the Settings namespace rather than DatabaseModels. Its
            // rows belong to a SwimmingSettings row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    // This required foreign key has no navigation property on the mapping side;
                    // the relationship below names only the Settings collection.
                    b.Property<int?>("SwimmingSettingsId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMappings");
                });

            // SwimmingSettings has no foreign keys and is the principal only for
            // ScoreboardMappings. Times such as the pad delays and intervals are stored as long
            // tick counts.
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

                    b.Property<int>("DefaultFirstLane");

                    b.Property<int>("DefaultLaneMapping");

                    b.Property<int>("DefaultLanesInPool");

                    b.Property<int>("DefaultPoolLength");

                    b.Property<int>("DefaultPoolUnit");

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

            // The second group of blocks reopens entities that were already declared above. EF
            // merges this configuration into the same entity types, so these blocks add
            // relationships and leave the columns as they are.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // A required relationship with Cascade: deleting a Team also deletes all of
                    // its Athletes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                        .WithMany("Athletes")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    // An optional relationship with no inverse collection and no OnDelete, so EF's
                    // default behavior for optional relationships applies when an Athlete is
                    // deleted, not a cascade.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId");

                    // This is one link in the longest cascade chain: SwimMeet to Session to
                    // SwimEvent to SwimHeat to Lane, and then to SplitTime and RelayAthlete.
                    // Deleting one meet removes that whole tree.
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
                    // As for Lane, the link from a relay athlete to an Athlete is optional and has
                    // no cascade, so deleting an athlete does not delete relay rows through this
                    // relationship.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId");

                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("RelayAthletes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Sessions cascade from their meet. SerialConfigId plays no part here, since it has no
            // relationship.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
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

                    // The self-reference has no inverse collection and no cascade. Deleting a
                    // split does not delete the splits that point back to it through this link.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                        .WithMany()
                        .HasForeignKey("PreviousSplitId");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    // NextSegment and PreviousSegment are two separate optional self-references,
                    // each with its own foreign key. EF does not treat them as inverses of each
                    // other, so it keeps the two columns independent.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "NextSegment")
                        .WithMany()
                        .HasForeignKey("NextSegmentEventId");

                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "PreviousSegment")
                        .WithMany()
                        .HasForeignKey("PreviousNextSegmentEventId");

                    // This is the only one of the three SwimEvent relationships that cascades, so
                    // deleting a Session removes its events, and through them their heats and
                    // lanes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithMany("Events")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    // In a one-to-one relationship EF cannot tell the dependent side from the
                    // navigations alone, so HasForeignKey names SwimHeat as the owner of the key.
                    // PerformanceMetrics is the principal, so deleting a metrics row cascades to
                    // its heat and from there to the heat's lanes and splits.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                        .WithOne("SwimHeat")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Heats cascade from their event, which keeps the SwimMeet-to-Lane chain
                    // unbroken.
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
                    // HasOne has no navigation name because ScoreboardMapping exposes no property
                    // back to its settings. Deleting a SwimmingSettings row deletes all of its
                    // mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
