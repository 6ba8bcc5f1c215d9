/*
 * Adds eleven integer columns to the SwimmingSettings table and records the whole entity model as
 * it stands once they exist. Up adds the columns. Down drops the same eleven columns, so the two
 * lists must stay mirror images. BuildTargetModel describes every entity, property, key, index and
 * relationship of SwimmingContext after Up has run. It does this by string type names, so it does
 * not depend on the current CLR classes. The defaults passed to AddColumn in Up are repeated by
 * the HasDefaultValue calls in the SwimmingSettings entity below, which keeps the database schema
 * and the described model in agreement.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using LanviTia.Gen7.Swimming.DataAccess;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    /// <summary>
    /// The DbContext attribute binds this migration to SwimmingContext. The Migration attribute
    /// supplies the id that is written to the migrations history table once Up succeeds. Migrations
    /// are applied in the order of their ids, and the leading digits decide where this one runs
    /// relative to the others.
    /// </summary>
    [DbContext(typeof(SwimmingContext))]
    [Migration("20191122162853_CourseMappingsForTimerConnections")]
    public class CourseMappingsForTimerConnections : Migration
    {
        /// <summary>
        /// Every column added here is a plain int on the single SwimmingSettings table, so no keys,
        /// indexes or other tables change. Each call is independent, so the order of the calls only
        /// affects the column order in the table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Non-nullable with a default of 1: every SwimmingSettings row that already exists is
            // filled with 1 when the column appears. Later inserts that leave the column out also
            // get 1, so no row can ever hold NULL here.
            migrationBuilder.AddColumn<int>(
                name: "BlackDiamondOutputProtocol",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: 1);

            // Nullable with no default: rows that exist when this runs hold NULL in this column
            // until something writes a value. The model below mirrors this with
            // HasDefaultValue(null).
            migrationBuilder.AddColumn<int>(
                name: "BlackDiamondPrimaryPool",
                table: "SwimmingSettings",
                nullable: true);

            // Same shape as BlackDiamondOutputProtocol: a required column whose existing and
            // omitted values become 1.
            migrationBuilder.AddColumn<int>(
                name: "BlueSquareOutputProtocol",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: 1);

            // Same shape as BlackDiamondPrimaryPool: nullable, and existing rows start as NULL.
            migrationBuilder.AddColumn<int>(
                name: "BlueSquarePrimaryPool",
                table: "SwimmingSettings",
                nullable: true);

            // The far-end and near-end harness End columns differ only in their default: existing
            // rows get 2 here but 1 in NearEndCableHarnessEnd. Changing either default means
            // changing it both here and in the matching HasDefaultValue call in BuildTargetModel.
            migrationBuilder.AddColumn<int>(
                name: "FarEndCableHarnessEnd",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: 2);

            // Nullable but with a default of 1. Existing rows receive 1, so none starts as NULL,
            // yet a NULL written explicitly later is still accepted. Only inserts that omit the
            // column get the 1.
            migrationBuilder.AddColumn<int>(
                name: "FarEndCableHarnessPool",
                table: "SwimmingSettings",
                nullable: true,
                defaultValue: 1);

            // Required, default 1. This is the near-end counterpart of FarEndCableHarnessEnd,
            // whose default is 2.
            migrationBuilder.AddColumn<int>(
                name: "NearEndCableHarnessEnd",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: 1);

            // Nullable with a default of 1, exactly like FarEndCableHarnessPool: existing rows get
            // 1 and NULL remains allowed.
            migrationBuilder.AddColumn<int>(
                name: "NearEndCableHarnessPool",
                table: "SwimmingSettings",
                nullable: true,
                defaultValue: 1);

            // Required with default 1, so existing settings rows have a value from the moment the
            // column is added.
            migrationBuilder.AddColumn<int>(
                name: "TimerStartInputEnd",
                table: "SwimmingSettings",
                nullable: false,
                defaultValue: 1);

            // Nullable with default 1, following the same pattern as the two CableHarnessPool
            // columns.
            migrationBuilder.AddColumn<int>(
                name: "TimerStartInputPool",
                table: "SwimmingSettings",
                nullable: true,
                defaultValue: 1);

            // Nullable with no default. Like the two PrimaryPool columns, it is NULL on every
            // pre-existing row.
            migrationBuilder.AddColumn<int>(
                name: "TimerStartInputSpeedLightSegment",
                table: "SwimmingSettings",
                nullable: true);
        }

        /// <summary>
        /// Drops the eleven columns that Up added, and with them every value stored in them.
        /// Running Up again afterwards restores the defaults, not the old data. For example, a row
        /// whose FarEndCableHarnessEnd was set to 5 ends up with 2 after a rollback and reapply,
        /// and a TimerStartInputSpeedLightSegment that was set ends up NULL.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "BlackDiamondOutputProtocol",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "BlackDiamondPrimaryPool",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "BlueSquareOutputProtocol",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "BlueSquarePrimaryPool",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "FarEndCableHarnessEnd",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "FarEndCableHarnessPool",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "NearEndCableHarnessEnd",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "NearEndCableHarnessPool",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "TimerStartInputEnd",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "TimerStartInputPool",
                table: "SwimmingSettings");

            migrationBuilder.DropColumn(
                name: "TimerStartInputSpeedLightSegment",
                table: "SwimmingSettings");
        }

        /// <summary>
        /// Describes the complete model as it stands once Up has been applied. The entity blocks
        /// first declare properties, keys, indexes and table names, and then a second pass,
        /// starting with Athlete again, adds the relationships. Editing this description does not
        /// alter the database; only Up and Down do.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records which EF Core build the model description was produced with, as a model
            // annotation.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.6-servicing-10079");

            // The entity is named by its full type string rather than a CLR type. The TeamId index
            // supports the foreign key to Team that is declared in the relationship section.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // ValueGeneratedOnAdd on an int key means the database assigns Id when the row
                    // is inserted, so new entities are saved with Id left at 0.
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

            // Each Lane belongs to exactly one SwimHeat (SwimHeatId is a non-nullable int) and
            // optionally to an Athlete (AthleteId is int?). Both keys are indexed below.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // Nullable, so a lane can exist with no athlete assigned. The relationship
                    // section also clears this value when the athlete is deleted.
                    b.Property<int?>("AthleteId");

                    b.Property<int>("AthleteStatus");

                    // All the Ticks properties are stored as 64-bit integers. The nullable ones
                    // let a time be absent, which is distinct from a stored value of 0.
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

                    // The property name is used exactly as spelled, because it also becomes the
                    // column name. Changing its spelling in the entity class would need its own
                    // migration to rename the column.
                    b.Property<bool>("IsManaualFinishTime");

                    b.Property<bool>("IsManualBackupATime");

                    b.Property<bool>("IsManualBackupBTime");

                    b.Property<bool>("IsManualBackupCTime");

                    b.Property<bool>("IsManualStartReaction");

                    b.Property<bool>("IsNoShow");

                    b.Property<bool>("IsPromotedBackupTime");

                    b.Property<bool>("IsTurnedOff");

                    // Plain int columns with no constraint in this model, so the database itself
                    // places no range on lane numbers or on the number of lengths.
                    b.Property<int>("LaneNumber");

                    b.Property<int>("LaneOffReason");

                    b.Property<int>("LengthsRequired");

                    b.Property<long?>("OfficialFinishTimeTicks");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalOfficialFinishTimeTicks");

                    b.Property<long?>("OriginalStartReactionTicks");

                    // Places are nullable, so a lane without a placing stores NULL rather than 0.
                    b.Property<int?>("PlaceInEvent");

                    b.Property<int?>("PlaceInHeatNumber");

                    // A nullable decimal, which lets fractional points be stored exactly.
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

            // PerformanceMetrics has no foreign key of its own. Its only link is the one-to-one
            // relationship that SwimHeat holds through PerformanceMetricsId, configured at the end
            // of the model.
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

                    // These counters are longs while most of the other metrics are ints, so they
                    // can hold values beyond the int range.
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

                    // Byte properties hold only 0 to 255, so a larger value must be stopped in the
                    // entity before it is saved.
                    b.Property<byte>("Uart0OutBufferQty");

                    b.Property<byte>("Uart0OutFilling");

                    b.HasKey("Id");

                    b.ToTable("PerformanceMetrics");
                });

            // ToTable fixes the table name explicitly. This table is named RecordTag, not the
            // plural form used for most others, and queries or raw SQL must use the name exactly
            // as given.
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

            // The rows hang off a SwimEvent rather than a SwimMeet, unlike RecordTag. TimeTicks is
            // nullable, so an entry can exist without a time.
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

            // Both foreign keys are nullable. A relay athlete row can therefore outlive its
            // athlete, whose deletion only sets AthleteId to NULL, but not its lane, whose
            // deletion removes the row.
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

            // A Session belongs to one SwimMeet and, through the one-to-one with
            // SessionSpecificSettings, has at most one settings row.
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

                    // SerialConfigId is nullable with no relationship declared for it. It is a
                    // plain value column, not an enforced key.
                    b.Property<int?>("SerialConfigId");

                    // HasDefaultValue makes the database fill "0,0,0,0" when an insert omits the
                    // column. ValueGeneratedOnAdd tells EF that, when the property is left null,
                    // it should skip sending it and read back the value the database generated.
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

            // Each split belongs to a required lane and can point to an earlier split in the same
            // table through PreviousSplitId. This forms a chain that is linked from each split
            // back to the one before it.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<long?>("BackupATimeTicks");

                    b.Property<long?>("BackupBTimeTicks");

                    b.Property<long?>("BackupCTimeTicks");

                    b.Property<bool>("DisregardThisSplit");

                    // End and Length are required ints, while Index is nullable, so a split can be
                    // stored before an index has been assigned to it.
                    b.Property<int>("End");

                    b.Property<int?>("Index");

                    b.Property<bool>("IsDummy");

                    b.Property<bool>("IsManualBackupATime");

                    b.Property<bool>("IsManualBackupBTime");

                    b.Property<bool>("IsManualBackupCTime");

                    b.Property<bool>("IsManualPadTime");

                    b.Property<bool>("IsManualRelayTime");

                    // The CLR type is int?, but IsRequired makes the column NOT NULL. Saving a
                    // SplitTime with LaneId still null fails at the database, even though the
                    // property allows it.
                    b.Property<int?>("LaneId")
                        .IsRequired();

                    b.Property<int>("Length");

                    b.Property<long?>("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalPadTimeTicks");

                    b.Property<long?>("OriginalRelayTimeTicks");

                    b.Property<long?>("PadTimeTicks");

                    // A self-reference that stays nullable. The first split in a chain has no
                    // predecessor, and deleting a predecessor sets this value to NULL instead of
                    // deleting the split that follows it.
                    b.Property<int?>("PreviousSplitId");

                    b.Property<long?>("RelayTimeTicks");

                    // A required DateTime, unlike the nullable StartTime columns elsewhere, so
                    // every split row must carry this value.
                    b.Property<DateTime>("SplitAddTime");

                    b.Property<long?>("SubtractiveTimeTicks");

                    b.HasKey("Id");

                    b.HasIndex("LaneId");

                    b.HasIndex("PreviousSplitId");

                    b.ToTable("SplitTimes");
                });

            // A SwimEvent belongs to a required Session and has two optional self-references,
            // NextSegmentEventId and PreviousNextSegmentEventId. Each is indexed and each is
            // cleared on delete.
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

                    // Nullable, so an event with no following segment stores NULL. The matching
                    // relationship is named NextSegment.
                    b.Property<int?>("NextSegmentEventId");

                    b.Property<int>("NumberOfRelaySwimmers");

                    b.Property<int>("Order");

                    b.Property<int>("PoolLength");

                    b.Property<int>("PoolUnit");

                    // This foreign key backs the PreviousSegment navigation despite its column
                    // name. The relationship section maps PreviousSegment to exactly this
                    // property.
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

            // A heat belongs to one SwimEvent and owns exactly one PerformanceMetrics row. Many of
            // its properties, such as Distance, Stroke and PoolLength, repeat the event's columns,
            // so each heat keeps its own copy rather than reading through the event.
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

                    // int? in code but NOT NULL in the table, the same pattern as
                    // SplitTime.LaneId, so a heat cannot be saved until its metrics row exists or
                    // is saved with it.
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

                    // The unique index lets no two heats share one PerformanceMetrics row. That
                    // enforces the one-to-one declared later: a second heat pointing at the same
                    // metrics Id is rejected by the database.
                    b.HasIndex("PerformanceMetricsId")
                        .IsUnique();

                    b.HasIndex("SwimEventId");

                    b.ToTable("SwimHeats");
                });

            // SwimMeet has no foreign keys and is the root of the tree. Sessions, Teams and
            // RecordTags all point at it and are removed with it.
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

            // ScoreboardMapping and SessionSpecificScoreboardMapping have the same columns but
            // belong to different owners: the global SwimmingSettings or one
            // SessionSpecificSettings row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    // Non-nullable, so every mapping must belong to a SwimmingSettings row, and it
                    // is deleted along with that row.
                    b.Property<int>("SwimmingSettingsId");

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

                    b.Property<int>("SessionSpecificSettingsId");

                    b.HasKey("Id");

                    b.HasIndex("SessionSpecificSettingsId");

                    b.ToTable("SessionSpecificScoreboardMapping");
                });

            // Holds the per-session copy of many SwimmingSettings fields, without their Default
            // prefixes. Its SessionId is unique, so each session has at most one such row.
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

                    // The database supplies the default when an insert leaves this string unset.
                    // The same ValueGeneratedOnAdd pairing as SerialCourseConfigIdsString makes EF
                    // read the stored value back.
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

                    // Uniqueness on SessionId enforces the one-to-one with Session. A second
                    // settings row for the same session violates this index.
                    b.HasIndex("SessionId")
                        .IsUnique();

                    b.ToTable("SessionSpecificSettings");
                });

            // The SwimmingSettings description now includes the eleven columns added by Up. Each
            // of their HasDefaultValue calls matches the defaultValue, or the absence of one,
            // passed to AddColumn.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("AutomaticallyAdjustLaneMalfunction");

                    b.Property<long>("BackupButtonAdjustmentTicks");

                    b.Property<long>("BackupComparisonIntervalTicks");

                    b.Property<byte>("BeeperVolume");

                    // Matches defaultValue: 1 in Up. If the two disagreed, the next migration
                    // built from this model would try to change the column default.
                    b.Property<int>("BlackDiamondOutputProtocol")
                        .HasDefaultValue(1);

                    // An explicit null default matches the AddColumn call, which passed no
                    // default, so the column starts NULL.
                    b.Property<int?>("BlackDiamondPrimaryPool")
                        .HasDefaultValue(null);

                    b.Property<int>("BlueSquareOutputProtocol")
                        .HasDefaultValue(1);

                    b.Property<int?>("BlueSquarePrimaryPool")
                        .HasDefaultValue(null);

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

                    // Default 2, matching Up, and differing from the default of 1 for
                    // NearEndCableHarnessEnd.
                    b.Property<int>("FarEndCableHarnessEnd")
                        .HasDefaultValue(2);

                    // Declared int? with default 1. The property can hold null, but rows created
                    // without a value get 1.
                    b.Property<int?>("FarEndCableHarnessPool")
                        .HasDefaultValue(1);

                    b.Property<long>("FarEndPadDelayTicks");

                    b.Property<int>("FarEndPrimaryFinish");

                    b.Property<int>("FarEndRelayJudgingDevice");

                    b.Property<int>("GoverningBody");

                    b.Property<int>("LengthsCountDirection");

                    b.Property<bool>("MissedTouchWarning");

                    b.Property<int>("ModuleOrder");

                    b.Property<int>("ModulesUsed");

                    b.Property<int>("NameCasing");

                    b.Property<int>("NameFormat");

                    b.Property<string>("NearEndAdvancedLaneMappingString");

                    b.Property<int>("NearEndCableHarnessEnd")
                        .HasDefaultValue(1);

                    b.Property<int?>("NearEndCableHarnessPool")
                        .HasDefaultValue(1);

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

                    // Default 1, matching the required TimerStartInputEnd column in Up.
                    b.Property<int>("TimerStartInputEnd")
                        .HasDefaultValue(1);

                    b.Property<int?>("TimerStartInputPool")
                        .HasDefaultValue(1);

                    // Nullable with a null default, so until it is set it reads as null, like the
                    // two PrimaryPool properties.
                    b.Property<int?>("TimerStartInputSpeedLightSegment")
                        .HasDefaultValue(null);

                    b.Property<int>("TimingResolution");

                    b.Property<bool>("Use24HourClock");

                    // Byte columns, limited to values from 0 to 255.
                    b.Property<byte>("WirelessChannel");

                    b.Property<byte>("WirelessPan");

                    b.HasKey("Id");

                    b.ToTable("SwimmingSettings");
                });

            // The relationship pass re-opens each entity by the same type string and adds its
            // foreign keys. This relies on the properties already declared above.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // Deleting a Team deletes its Athletes. Each athlete deletion then clears
                    // AthleteId on any Lane or RelayAthlete that referred to it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                        .WithMany("Athletes")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    // WithMany with no argument means Athlete has no collection of its lanes.
                    // SetNull keeps the lane row and only empties AthleteId when the athlete is
                    // removed.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.SetNull);

                    // Lanes are owned by their heat. Removing a SwimHeat removes its Lanes and, in
                    // turn, their SplitTimes and RelayAthletes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "SwimHeat")
                        .WithMany("Lanes")
                        .HasForeignKey("SwimHeatId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    // Record tags live and die with their meet.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("RecordTags")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    // Record times are removed with their SwimEvent, so deleting a meet removes
                    // them too, by way of its sessions and events.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("RecordTimes")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
                {
                    // Same SetNull rule as Lane.AthleteId: removing an athlete leaves the relay
                    // position in place with no athlete.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.SetNull);

                    // LaneId is nullable but cascades, so relay athletes attached to a lane
                    // disappear with it. Rows with a NULL LaneId are unaffected.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("RelayAthletes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    // Deleting a SwimMeet cascades downward: its Sessions go, then their
                    // SwimEvents and SessionSpecificSettings, then the events' Heats and
                    // RecordTimes, and from the heats their Lanes, SplitTimes and RelayAthletes.
                    // Its Teams, Athletes and RecordTags go as well.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Sessions")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    // A split is owned by its lane and removed with it. Because LaneId is
                    // required, a split cannot exist detached from a lane.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("SplitTimes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // A self-reference with SetNull. Deleting split A, which split B names as its
                    // PreviousSplit, keeps B and sets its PreviousSplitId to NULL.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                        .WithMany()
                        .HasForeignKey("PreviousSplitId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    // Both segment links point back into SwimEvents and neither has an inverse
                    // collection. Deleting an event clears the link on any event that named it,
                    // rather than deleting that event.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "NextSegment")
                        .WithMany()
                        .HasForeignKey("NextSegmentEventId")
                        .OnDelete(DeleteBehavior.SetNull);

                    // The PreviousSegment navigation is stored in PreviousNextSegmentEventId. Code
                    // using this relationship has to go through that column name.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "PreviousSegment")
                        .WithMany()
                        .HasForeignKey("PreviousNextSegmentEventId")
                        .OnDelete(DeleteBehavior.SetNull);

                    // An event is owned by its session. Removing the session removes the event
                    // and, through the cascade on SwimHeat, its heats.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithMany("Events")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    // A one-to-one where SwimHeat holds the key. HasForeignKey names the dependent
                    // type to say which side that is. Deleting a PerformanceMetrics row deletes
                    // its heat and, through the heat, that heat's lanes.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                        .WithOne("SwimHeat")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Heats are owned by their event and go when it is deleted.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("Heats")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
                {
                    // Teams belong to a meet. Deleting a team cascades on to its Athletes, as
                    // declared in the Athlete block.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Teams")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    // The null navigation name means ScoreboardMapping has no reference back to
                    // its owner. Only the ScoreboardMappings collection on SwimmingSettings
                    // exposes the link.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", null)
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
                {
                    // The same owner-only pattern as ScoreboardMapping, tied to the per-session
                    // settings row and removed with it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", null)
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SessionSpecificSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    // The one-to-one that the unique SessionId index enforces.
                    // SessionSpecificSettings holds the key, and deleting the Session deletes its
                    // settings along with their scoreboard mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithOne("Settings")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", "SessionId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
