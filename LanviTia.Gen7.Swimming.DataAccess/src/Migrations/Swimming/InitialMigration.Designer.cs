using System;
using LanviTia.Gen7.Swimming.DataAccess;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.Internal;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    public partial class InitialMigration : Migration
    {
        /// <summary>
        /// This snapshot records the model as it stood once this migration was applied. EF Core
        /// compares it with the current model to work out the next migration. Editing it changes
        /// what later migrations generate, never the database itself.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the EF Core tools version that generated this snapshot.
            modelBuilder
                .HasAnnotation("ProductVersion", "1.1.1");

            // Entity types are named by string rather than by CLR type. This keeps the snapshot
            // valid after the model classes are renamed or removed.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // ValueGeneratedOnAdd on an int key lets SQLite assign the id on insert. Leave
                    // it at 0 when adding a row.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AthleteStatus");

                    // Strings carry no IsRequired, so every text column in this model accepts
                    // null.
                    b.Property<string>("FamilyName");

                    b.Property<int>("Gender");

                    b.Property<string>("GivenName");

                    b.Property<int>("TeamId");

                    // Stored per athlete, so name order can differ from one athlete to the next.
                    b.Property<bool>("UseEastAsianNameOrder");

                    b.HasKey("Id");

                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int?>("AthleteId");

                    b.Property<int>("AthleteStatus");

                    // Times are stored as long tick counts, with null meaning no time. If these
                    // are TimeSpan ticks (10,000,000 per second), a swim of 1:02.35 is stored as
                    // 623,500,000.
                    b.Property<long?>("BackupATimeTicks");

                    b.Property<long?>("BackupBTimeTicks");

                    b.Property<long?>("BackupCTimeTicks");

                    b.Property<long?>("CalculatedBackupTimeTicks");

                    b.Property<long?>("CalculatedWatchTimeTicks");

                    // The Discard* flags exclude a single watch or backup input without deleting
                    // its stored time.
                    b.Property<bool>("DiscardBackupATime");

                    b.Property<bool>("DiscardBackupBTime");

                    b.Property<bool>("DiscardBackupCTime");

                    b.Property<bool>("DiscardWatchATime");

                    b.Property<bool>("DiscardWatchBTime");

                    b.Property<bool>("DiscardWatchCTime");

                    b.Property<bool>("IsActive");

                    b.Property<bool>("IsDisqualified");

                    b.Property<bool>("IsExhibition");

                    // The column name keeps this spelling. Correcting it is a column rename and
                    // needs a migration.
                    b.Property<bool>("IsManaualFinishTime");

                    b.Property<bool>("IsManualBackupATime");

                    b.Property<bool>("IsManualBackupBTime");

                    b.Property<bool>("IsManualBackupCTime");

                    b.Property<bool>("IsManualStartReaction");

                    b.Property<bool>("IsNoShow");

                    b.Property<bool>("IsPromotedBackupTime");

                    b.Property<bool>("IsTurnedOff");

                    b.Property<int>("LaneNumber");

                    // Enum-like fields such as this one are stored as plain int columns.
                    // Reordering or renumbering the enum members changes the meaning of rows
                    // already stored.
                    b.Property<int>("LaneOffReason");

                    b.Property<int>("LengthsRequired");

                    b.Property<long?>("OfficialFinishTimeTicks");

                    // The Original* columns sit beside the editable times. A value can then be
                    // changed by hand, as the IsManual* flags record, while the recorded value is
                    // still kept.
                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalOfficialFinishTimeTicks");

                    b.Property<long?>("OriginalStartReactionTicks");

                    // Place and points stay nullable, so an unplaced or unscored lane holds null
                    // rather than zero.
                    b.Property<int?>("PlaceInEvent");

                    b.Property<int?>("PlaceInHeatNumber");

                    // A nullable decimal, so fractional points can be stored.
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

            // One row per heat, through the unique PerformanceMetricsId on SwimHeat. Every column
            // is non-nullable, so a new row stores 0 for each counter that has no value.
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

                    // These delays are long, unlike the int buffer counters around them, so they
                    // can exceed the int range.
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

                    // The byte columns hold 0 to 255. Larger values cannot be assigned without a
                    // cast, and a cast wraps them.
                    b.Property<byte>("Uart0OutBufferQty");

                    b.Property<byte>("Uart0OutFilling");

                    b.HasKey("Id");

                    b.ToTable("PerformanceMetrics");
                });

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

                    // The table name is singular, unlike the other tables. SQL and later
                    // migrations use "RecordTag" exactly as written.
                    b.ToTable("RecordTag");
                });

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

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // Off lanes are kept in one string column. The schema places no constraint on
                    // its format.
                    b.Property<string>("AlwaysOffLanesString");

                    b.Property<int>("DayOfMeet");

                    b.Property<int>("FirstLane");

                    b.Property<int>("LaneMapping");

                    b.Property<int>("LanesInPool");

                    b.Property<int>("PoolLength");

                    b.Property<int>("PoolUnit");

                    b.Property<int>("SessionNumber");

                    // Nullable, so a session can exist before it has a start time.
                    b.Property<DateTime?>("StartTime");

                    b.Property<int>("SwimMeetId");

                    b.Property<string>("Tag");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("Sessions");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<long?>("BackupATimeTicks");

                    b.Property<long?>("BackupBTimeTicks");

                    b.Property<long?>("BackupCTimeTicks");

                    b.Property<int>("End");

                    // The index is nullable while Length is not, so a split can have a length
                    // without an index.
                    b.Property<int?>("Index");

                    // Dummy splits are stored in the same table as real ones. Queries that count
                    // splits see both.
                    b.Property<bool>("IsDummy");

                    b.Property<bool>("IsManualBackupATime");

                    b.Property<bool>("IsManualBackupBTime");

                    b.Property<bool>("IsManualBackupCTime");

                    b.Property<bool>("IsManualPadTime");

                    b.Property<bool>("IsManualRelayTime");

                    // The CLR type is nullable, but IsRequired makes the column NOT NULL, so every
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

                    b.Property<int?>("PreviousSplitId");

                    b.Property<long?>("RelayTimeTicks");

                    // Non-nullable DateTime. A split saved without setting this stores
                    // DateTime.MinValue.
                    b.Property<DateTime>("SplitAddTime");

                    b.HasKey("Id");

                    b.HasIndex("LaneId");

                    b.HasIndex("PreviousSplitId");

                    b.ToTable("SplitTimes");
                });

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

                    // The foreign key column is PreviousNextSegmentEventId, not
                    // PreviousSegmentEventId. Renaming it needs a migration.
                    b.HasIndex("PreviousNextSegmentEventId");

                    b.HasIndex("SessionId");

                    b.ToTable("SwimEvents");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // A non-nullable long, so a heat with no adjustment stores 0 rather than null.
                    b.Property<long>("BackupTimeAdjustmentTicks");

                    // The heat has its own columns for distance, stroke, gender, ages and pool
                    // size. These can hold values different from its event's row, and nothing in
                    // the schema keeps the two in step.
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

                    // The CLR type is nullable, but IsRequired makes the column NOT NULL. A heat
                    // without a metrics id fails on insert.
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

                    // Stored per heat as well as in SwimmingSettings. The heat column is
                    // independent of the settings row.
                    b.Property<int>("TimingResolution");

                    b.Property<int?>("UpperAge");

                    b.HasKey("Id");

                    // The unique index turns the metrics link into one-to-one, so no two heats may
                    // share a PerformanceMetrics row. A new heat needs its own metrics row before
                    // it can be saved.
                    b.HasIndex("PerformanceMetricsId")
                        .IsUnique();

                    b.HasIndex("SwimEventId");

                    b.ToTable("SwimHeats");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // Both dates are nullable, so a meet can be saved before its dates are known.
                    b.Property<DateTime?>("EndDate");

                    b.Property<int>("GoverningBody");

                    b.Property<string>("Host");

                    // The scoring counts and points strings are stored on the meet. Scoring rules
                    // therefore follow each meet rather than the global settings.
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

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    // The CLR type is nullable, but IsRequired makes the column NOT NULL, so each
                    // mapping must belong to a settings row.
                    b.Property<int?>("SwimmingSettingsId")
                        .IsRequired();

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMappings");
                });

            // Settings form their own table outside the meet tree, so deleting a meet leaves them
            // in place. Their only dependent table is ScoreboardMappings.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("AutomaticallyAdjustLaneMalfunction");

                    // The adjustment and interval settings are stored as non-nullable ticks, so
                    // "none" has to be stored as 0.
                    b.Property<long>("BackupButtonAdjustmentTicks");

                    b.Property<long>("BackupComparisonIntervalTicks");

                    // Stored as byte, so the range is 0 to 255. Any narrower valid range is not
                    // enforced by the schema.
                    b.Property<byte>("BeeperVolume");

                    b.Property<bool>("ClearLanesOnNextRace");

                    // A string column like Session.AlwaysOffLanesString. No format is enforced at
                    // the database level.
                    b.Property<string>("DefaultAlwaysOffLanesString");

                    b.Property<int>("DefaultFirstLane");

                    b.Property<int>("DefaultLaneMapping");

                    b.Property<int>("DefaultLanesInPool");

                    b.Property<int>("DefaultPoolLength");

                    b.Property<int>("DefaultPoolUnit");

                    // This flag and the other settings columns are non-nullable, so a new settings
                    // row gets false or 0 wherever no value is given.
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

                    b.Property<bool>("ShowStartReactionTimes");

                    b.Property<long>("SplitDisplayTimeTicks");

                    b.Property<int>("TimingResolution");

                    // Byte columns, 0 to 255 at the database level.
                    b.Property<byte>("WirelessChannel");

                    b.Property<byte>("WirelessPan");

                    b.HasKey("Id");

                    b.ToTable("SwimmingSettings");
                });

            // Relationships are declared in a second pass, after every entity above exists, so
            // that each HasOne can resolve its target by name.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // Deleting a team deletes its athletes. The Lane and RelayAthlete rows that
                    // point at those athletes are not covered by a cascade in this snapshot.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                        .WithMany("Athletes")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    // The athlete is optional, since AthleteId is nullable, and no cascade is
                    // declared. Deleting an athlete does not delete the lanes that reference it
                    // through this relationship.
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
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("RecordTags")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    // Record times belong to an event and go when the event is deleted. Record
                    // tags, by contrast, belong to the meet.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("RecordTimes")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
                {
                    // The athlete is optional and this link has no cascade. The lane link below is
                    // the one that removes relay rows.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId");

                    // LaneId is nullable here, yet the relationship cascades. Deleting a lane
                    // deletes its relay athletes. A relay athlete with a null LaneId belongs to no
                    // lane.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("RelayAthletes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    // Cascade chain from the meet: SwimMeet to Sessions to SwimEvents to SwimHeats
                    // to Lanes to SplitTimes and RelayAthletes. RecordTags and Teams hang off the
                    // meet, and Athletes hang off Teams. Deleting one meet removes all of these
                    // rows.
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

                    // A split points back to the split before it in the same table. No delete
                    // behaviour is set here, so this self-reference carries no cascade. Removal of
                    // splits comes only through the lane cascade above.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                        .WithMany()
                        .HasForeignKey("PreviousSplitId");
                });

            // NextSegment and PreviousSegment are two separate self-references with no inverse
            // collections, so nothing keeps them mirrored. Setting one end does not set the other.
            // Neither one cascades.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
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

            // Heat, event and metrics links. PerformanceMetrics is the principal here and SwimHeat
            // is the dependent. Deleting a metrics row therefore deletes its heat, and from there
            // that heat's lanes, their split times and their relay athletes.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                        .WithOne("SwimHeat")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                        .OnDelete(DeleteBehavior.Cascade);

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

            // No navigation name is given, so ScoreboardMapping has no property leading to its
            // settings row. Only the SwimmingSettings side exposes the collection. Deleting a
            // settings row deletes its mappings.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
