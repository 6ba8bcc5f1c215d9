/*
 * Describes the full relational shape of the swimming database behind SwimmingContext for EF Core
 * migrations: every table, column, store type, key, index, default value and foreign key.
 * BuildModel works in three passes over the same builder. The first declares each entity's scalar
 * properties, key, indexes and table name. The second adds the relationships between entities,
 * with their delete behaviour. The last marks the navigation properties those relationships
 * created. Migrations compare this model with the one SwimmingContext builds to work out which
 * schema changes a new migration needs, so the model here has to match the schema the existing
 * migrations produce.
 */
namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    using System;
    using LanviTia.Gen7.Swimming.Common.DatabaseModels;
    using LanviTia.Gen7.Swimming.Common.Settings;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    [DbContext(typeof(SwimmingContext))]
    partial class SwimmingContextModelSnapshot : ModelSnapshot
    {
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // The ProductVersion annotation is model metadata recording the EF Core version the
            // model was built with; it produces no table, column or constraint in the database.
            modelBuilder
                .HasAnnotation("ProductVersion", "5.0.17");

            // Athlete rows belong to exactly one Team through the non-nullable TeamId, so an
            // athlete cannot be stored without a team. The relationship and its cascade delete are
            // added in the second pass, further down, once Team has been declared.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    // All 19 entities in this model use an int Id marked ValueGeneratedOnAdd, so
                    // the database assigns the key on insert and EF reads it back into the entity.
                    // For example, a new Athlete saved with Id 0 receives the next key the table
                    // hands out, say 42. Any dependents added in the same SaveChanges then get 42
                    // written into their foreign key before they are inserted.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AthleteStatus and Gender are stored as bare INTEGER values, so only the
                    // numbers are persisted. Changing what a given number means in code changes
                    // the meaning of every row already stored with it.
                    b.Property<int>("AthleteStatus")
                        .HasColumnType("INTEGER");

                    // String properties without IsRequired map to nullable TEXT columns, so
                    // FamilyName and GivenName may be null in stored rows, and readers have to
                    // allow for that.
                    b.Property<string>("FamilyName")
                        .HasColumnType("TEXT");

                    b.Property<int>("Gender")
                        .HasColumnType("INTEGER");

                    b.Property<string>("GivenName")
                        .HasColumnType("TEXT");

                    b.Property<int>("TeamId")
                        .HasColumnType("INTEGER");

                    // Booleans have no separate store type in this model. UseEastAsianNameOrder
                    // and every other bool is kept in an INTEGER column, written as 0 for false
                    // and 1 for true.
                    b.Property<bool>("UseEastAsianNameOrder")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Every foreign key column in this model gets its own index, here TeamId.
                    // Loading a team's athletes, or cascading a team delete into this table, can
                    // then find the matching rows without scanning the whole table.
                    b.HasIndex("TeamId");

                    // Table names are fixed here and do not always follow the entity name in the
                    // same way: Athlete maps to Athletes, while RecordTag below keeps a singular
                    // table name. Raw SQL has to use these exact names.
                    b.ToTable("Athletes");
                });

            // Each Lane belongs to one SwimHeat through the required SwimHeatId and may name an
            // Athlete through the nullable AthleteId. The remaining columns are status flags,
            // places, points and nullable timing values, most of which come in groups with
            // matching discard, manual or original columns.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AthleteId is nullable, so a lane can exist with no athlete assigned. Its
                    // relationship below uses Restrict, so an athlete that any lane still names
                    // cannot be deleted until that lane's AthleteId is cleared or the lane itself
                    // is removed.
                    b.Property<int?>("AthleteId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("AthleteStatus")
                        .HasColumnType("INTEGER");

                    // Timing values are long? properties stored in columns that add a Ticks suffix
                    // to the property name, so property BackupATime lives in column
                    // BackupATimeTicks. Null means no value recorded and is a different state from
                    // 0.
                    b.Property<long?>("BackupATime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupATimeTicks");

                    b.Property<long?>("BackupBTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupBTimeTicks");

                    b.Property<long?>("BackupCTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupCTimeTicks");

                    // The two Calculated values are ordinary stored columns, not computed by the
                    // database. Nothing in the schema ties them to the A, B and C values, so
                    // whatever derives them has to write them again whenever one of their inputs
                    // changes.
                    b.Property<long?>("CalculatedBackupTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("CalculatedBackupTimeTicks");

                    b.Property<long?>("CalculatedWatchTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("CalculatedWatchTimeTicks");

                    // Each discard flag is a separate non-nullable column beside the value it
                    // refers to. A row can therefore hold a backup time and have that same time
                    // marked discarded; discarding does not clear the value itself.
                    b.Property<bool>("DiscardBackupATime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DiscardBackupBTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DiscardBackupCTime")
                        .HasColumnType("INTEGER");

                    // The watch discard flags follow the same pattern for WatchATime, WatchBTime
                    // and WatchCTime further down. The flag and the time are written
                    // independently, so code that resets one has to reset the other itself if both
                    // should change.
                    b.Property<bool>("DiscardWatchATime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DiscardWatchBTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DiscardWatchCTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsActive")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDisqualified")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExhibition")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsManaualFinishTime")
                        .HasColumnType("INTEGER");

                    // The manual flags are stored per value, one for each of the three backup
                    // times. The schema does not link a flag to its time column, so setting a time
                    // leaves its flag unchanged unless the caller sets the flag as well.
                    b.Property<bool>("IsManualBackupATime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsManualBackupBTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsManualBackupCTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsManualStartReaction")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsNoShow")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPromotedBackupTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsTurnedOff")
                        .HasColumnType("INTEGER");

                    // LaneNumber is a plain INTEGER column with no unique index, so the database
                    // does not stop two lanes in the same heat from carrying the same number;
                    // keeping numbers distinct within a heat is left to the code.
                    b.Property<int>("LaneNumber")
                        .HasColumnType("INTEGER");

                    // LaneOffReason is non-nullable, so every lane stores some number here, 0 when
                    // nothing else is written, even while IsTurnedOff is false.
                    b.Property<int>("LaneOffReason")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LengthsRequired")
                        .HasColumnType("INTEGER");

                    // OfficialFinishTime and the Original columns that follow are stored side by
                    // side and kept independently. Overwriting OfficialFinishTime leaves
                    // OriginalOfficialFinishTime holding whatever was last written to it, so the
                    // earlier value survives an edit only if code wrote it there first.
                    b.Property<long?>("OfficialFinishTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OfficialFinishTimeTicks");

                    b.Property<long?>("OriginalBackupATime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalOfficialFinishTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalOfficialFinishTimeTicks");

                    b.Property<long?>("OriginalStartReaction")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalStartReactionTicks");

                    // Places are nullable, so a lane with no place yet stores null rather than 0.
                    // Zero is a separate value the column can also hold.
                    b.Property<int?>("PlaceInEvent")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PlaceInHeatNumber")
                        .HasColumnType("INTEGER");

                    // PointsScored is a nullable decimal kept in a TEXT column rather than a
                    // floating-point one. Null and zero points are distinct stored values.
                    b.Property<decimal?>("PointsScored")
                        .HasColumnType("TEXT");

                    b.Property<long?>("StartReaction")
                        .HasColumnType("INTEGER")
                        .HasColumnName("StartReactionTicks");

                    // SwimHeatId is non-nullable and tied to SwimHeat by a cascading relationship
                    // below. Deleting a heat therefore deletes its lanes and, through the Lane
                    // relationships, their split times and relay athlete rows.
                    b.Property<int>("SwimHeatId")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("WatchATime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("WatchATimeTicks");

                    b.Property<long?>("WatchBTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("WatchBTimeTicks");

                    b.Property<long?>("WatchCTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("WatchCTimeTicks");

                    b.HasKey("Id");

                    // AthleteId and SwimHeatId are indexed separately. No composite index covers
                    // heat plus lane number, and no index covers the lane number on its own.
                    b.HasIndex("AthleteId");

                    b.HasIndex("SwimHeatId");

                    b.ToTable("Lanes");
                });

            // PerformanceMetrics holds counter and buffer readings as plain integers and has no
            // foreign key of its own. It is tied to a heat only from the SwimHeat side, through
            // SwimHeat.PerformanceMetricsId.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // The groups prefixed BP1 through BP5 each repeat the same three counters as
                    // separate columns rather than rows in a child table. Adding another numbered
                    // group means new properties, new columns and a migration.
                    b.Property<int>("BP1CanRxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP1CanTxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP1EventBufMax")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP2CanRxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP2CanTxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP2EventBufMax")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP3CanRxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP3CanTxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP3EventBufMax")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP4CanRxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP4CanTxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP4EventBufMax")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP5CanRxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP5CanTxBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BP5EventBufMax")
                        .HasColumnType("INTEGER");

                    // These four delay values are long rather than int. Apart from
                    // MoreThanOneTickInMainLoopCounter they are the only wide values in this
                    // table, and all still map to INTEGER.
                    b.Property<long>("Can0MaxNegMsgBusDelay")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Can0MaxPosMsgBusDelay")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Can1MaxNegMsgBusDelay")
                        .HasColumnType("INTEGER");

                    b.Property<long>("Can1MaxPosMsgBusDelay")
                        .HasColumnType("INTEGER");

                    // The DataOutBuf and TcCan values are non-nullable ints, so a metrics row
                    // always stores a number for each of them, 0 when the entity was saved without
                    // setting it.
                    b.Property<int>("DataOutBufDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DataOutBufMaxBufContent0Size")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DataOutBufMaxBufContent5Size")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DataOutBufMaxBufContentSSize")
                        .HasColumnType("INTEGER");

                    b.Property<int>("IdleMainLoopBetweenIrqsMax")
                        .HasColumnType("INTEGER");

                    b.Property<int>("IdleMainLoopBetweenIrqsMin")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LessThanOneTickInMainLoopCounter")
                        .HasColumnType("INTEGER");

                    b.Property<long>("MoreThanOneTickInMainLoopCounter")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCan0RxMsgBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCan0RxMsgBufDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCan0TxMsgBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCan0TxMsgBufDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCan1RxMsgBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCan1RxMsgBufDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCan1TxMsgBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCan1TxMsgBufDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCanOutMsgBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcCanOutMsgBufDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcOutMsgBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcOutMsgBufDataLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcSweepOutMsgBuf")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TcSweepOutMsgBufDataLength")
                        .HasColumnType("INTEGER");

                    // The byte-typed values share the INTEGER store type. Their 0 to 255 range is
                    // kept by the property type, not by any check on the column.
                    b.Property<byte>("Uart0OutBufferQty")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("Uart0OutFilling")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("PerformanceMetrics");
                });

            // RecordTag rows belong to a SwimMeet and carry a Code, an Order and two flags. The
            // table name stays singular, RecordTag, unlike most tables here.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Code")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsTimeStandard")
                        .HasColumnType("INTEGER");

                    // Order is a plain INTEGER with no unique index, so nothing in the schema
                    // prevents two tags of the same meet from sharing an Order value. Anything
                    // sorting on it gets ties in whatever order the query returns them.
                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SwimMeetId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UsedForScoreboard")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("RecordTag");
                });

            // RecordTime rows belong to a SwimEvent and carry the same Code, Order, IsTimeStandard
            // and UsedForScoreboard columns as RecordTag. The schema links a record time only to
            // its event, never to a RecordTag row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Code")
                        .HasColumnType("TEXT");

                    b.Property<string>("HolderName")
                        .HasColumnType("TEXT");

                    b.Property<string>("HolderTeam")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsTimeStandard")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SwimEventId")
                        .HasColumnType("INTEGER");

                    // The record time itself is stored in TimeTicks; a null value stores a record
                    // entry that has no time.
                    b.Property<long?>("Time")
                        .HasColumnType("INTEGER")
                        .HasColumnName("TimeTicks");

                    b.Property<bool>("UsedForScoreboard")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SwimEventId");

                    b.ToTable("RecordTimes");
                });

            // RelayAthlete pairs an Athlete with a Lane at an ExchangePosition. Both keys are
            // nullable, so a row may exist with either side missing.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AthleteId")
                        .HasColumnType("INTEGER");

                    // No unique index covers LaneId together with ExchangePosition, so two rows
                    // for the same lane can hold the same position unless the code prevents it.
                    b.Property<int>("ExchangePosition")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LaneId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("LaneId");

                    b.ToTable("RelayAthletes");
                });

            // Session rows belong to a SwimMeet and hold the pool layout for that session: lane
            // count, first lane, length, unit and lane mappings. One SessionSpecificSettings row
            // can hang off each session through the one-to-one relationship near the end.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // The always-off lanes are flattened into a single TEXT column. The database
                    // sees only text, so parsing and validating the list are up to whatever reads
                    // and writes the string.
                    b.Property<string>("AlwaysOffLanesString")
                        .HasColumnType("TEXT");

                    b.Property<int>("DayOfMeet")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FarEndLaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FirstLane")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LanesInPool")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PoolLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PoolUnit")
                        .HasColumnType("INTEGER");

                    // SerialConfigId is a nullable integer with no relationship or index
                    // configured, so the database does not check it against any table.
                    b.Property<int?>("SerialConfigId")
                        .HasColumnType("INTEGER");

                    // ValueGeneratedOnAdd together with a default value means EF leaves this
                    // column out of an insert while the property is null, lets the database store
                    // the default, and reads the stored value back. For example, a new Session
                    // saved with the property null holds 0,0,0,0 after SaveChanges, while one
                    // saved with 1,2,0,0 keeps that string.
                    b.Property<string>("SerialCourseConfigIdsString")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("0,0,0,0");

                    b.Property<int>("SessionNumber")
                        .HasColumnType("INTEGER");

                    // StartTime is a nullable DateTime kept in a TEXT column; null means no start
                    // time has been set.
                    b.Property<DateTime?>("StartTime")
                        .HasColumnType("TEXT");

                    // SwimMeetId is required and cascades, so deleting a meet deletes its
                    // sessions. Each session's events, start lists and settings then go with it
                    // through their own cascades.
                    b.Property<int>("SwimMeetId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Tag")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("Sessions");
                });

            // SplitTime rows belong to a Lane and may point at another split through
            // PreviousSplitId. Each row holds pad, relay, backup and subtractive times, with
            // manual flags and original copies that are stored independently of the working
            // values.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("BackupATime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupATimeTicks");

                    b.Property<long?>("BackupBTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupBTimeTicks");

                    b.Property<long?>("BackupCTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupCTimeTicks");

                    b.Property<bool>("DisregardThisSplit")
                        .HasColumnType("INTEGER");

                    // End and Length are required integers, while Index is nullable, so a split
                    // can be saved without a position number.
                    b.Property<int>("End")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Index")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDummy")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsManualBackupATime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsManualBackupBTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsManualBackupCTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsManualPadTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsManualRelayTime")
                        .HasColumnType("INTEGER");

                    // The property type is int?, but IsRequired makes the column NOT NULL and the
                    // relationship required. A split can only be saved once its lane key is known,
                    // either set directly or filled in by EF from the Lane navigation when both
                    // are saved in the same SaveChanges.
                    b.Property<int?>("LaneId")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("Length")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalBackupATime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalBackupATimeTicks");

                    b.Property<long?>("OriginalBackupBTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalBackupBTimeTicks");

                    b.Property<long?>("OriginalBackupCTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalBackupCTimeTicks");

                    b.Property<long?>("OriginalPadTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalPadTimeTicks");

                    b.Property<long?>("OriginalRelayTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("OriginalRelayTimeTicks");

                    b.Property<long?>("PadTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("PadTimeTicks");

                    // PreviousSplitId is nullable, so a split with no predecessor stores null. Its
                    // Restrict relationship below means a split that another split still names as
                    // its previous one cannot be deleted on its own.
                    b.Property<int?>("PreviousSplitId")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RelayTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("RelayTimeTicks");

                    // SplitAddTime is a non-nullable DateTime kept as TEXT; unlike the timing
                    // values in this table, it is not stored in a Ticks column.
                    b.Property<DateTime>("SplitAddTime")
                        .HasColumnType("TEXT");

                    // SubtractiveTime is nullable like the other split times and, like them, is
                    // stored under a Ticks column name.
                    b.Property<long?>("SubtractiveTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("SubtractiveTimeTicks");

                    b.HasKey("Id");

                    b.HasIndex("LaneId");

                    b.HasIndex("PreviousSplitId");

                    b.ToTable("SplitTimes");
                });

            // StartList rows belong to a Session by SessionId and hold an event number, title,
            // heat number and two nullable long values. RecordTime1 and RecordTime2 keep their own
            // names as column names, with no Ticks suffix.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventNumber")
                        .HasColumnType("INTEGER");

                    b.Property<string>("EventTitle")
                        .HasColumnType("TEXT");

                    b.Property<int>("HeatNumber")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RecordTime1")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RecordTime2")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SessionId");

                    b.ToTable("StartLists");
                });

            // StartListLane stores the names, team and age of one start-list lane as strings. Age
            // is TEXT rather than a number, so it holds whatever text it is given.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartListLane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Age")
                        .HasColumnType("TEXT");

                    b.Property<string>("FirstName")
                        .HasColumnType("TEXT");

                    b.Property<int>("LaneNumber")
                        .HasColumnType("INTEGER");

                    b.Property<string>("LastName")
                        .HasColumnType("TEXT");

                    // StartListId is nullable, so a start-list lane may exist without a start
                    // list. When its start list is deleted, the cascade below removes it.
                    b.Property<int?>("StartListId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Team")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("StartListId");

                    b.ToTable("StartListLanes");
                });

            // SwimEvent rows belong to a Session. Besides the numeric Gender, Round and Stroke
            // values, each row carries Custom strings, and through NextSegmentEventId and
            // PreviousNextSegmentEventId it can point at other SwimEvent rows.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("CustomAgeGroupString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomGender")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomRound")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomStroke")
                        .HasColumnType("TEXT");

                    b.Property<int>("Distance")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventNumber")
                        .HasColumnType("INTEGER");

                    // EventNumberString is stored next to the integer EventNumber. The schema
                    // keeps the two independent, so updating one leaves the other unchanged.
                    b.Property<string>("EventNumberString")
                        .HasColumnType("TEXT");

                    b.Property<int>("EventStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FinishEnd")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Gender")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsCustom")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsRelay")
                        .HasColumnType("INTEGER");

                    // LowerAge and UpperAge are nullable, so either bound can be left open.
                    // Nothing in the schema requires LowerAge to be at most UpperAge.
                    b.Property<int?>("LowerAge")
                        .HasColumnType("INTEGER");

                    // NextSegmentEventId and PreviousNextSegmentEventId refer to other SwimEvent
                    // rows. Both are optional and both use Restrict, so an event that another
                    // event names as a segment cannot be deleted until that reference is cleared.
                    b.Property<int?>("NextSegmentEventId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NumberOfRelaySwimmers")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PoolLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PoolUnit")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PreviousNextSegmentEventId")
                        .HasColumnType("INTEGER");

                    // RaceOptions is a single non-nullable INTEGER, so any combination of options
                    // it represents is packed into that one stored number.
                    b.Property<int>("RaceOptions")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Round")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("StartEnd")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Stroke")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Tag")
                        .HasColumnType("TEXT");

                    b.Property<int?>("UpperAge")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("NextSegmentEventId");

                    b.HasIndex("PreviousNextSegmentEventId");

                    b.HasIndex("SessionId");

                    b.ToTable("SwimEvents");
                });

            // SwimHeat rows belong to a SwimEvent and carry their own copies of many event
            // columns: distance, stroke, gender, round, pool length and unit, and the custom
            // strings. Nothing links those copies to the event row, so changing the event does not
            // change heats already stored. Each heat also references exactly one
            // PerformanceMetrics row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // The two interval values on a heat are non-nullable, unlike the lane times,
                    // so every heat stores a number here, 0 when none was set.
                    b.Property<long>("BackupComparisonInterval")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupComparisonIntervalTicks");

                    b.Property<long>("BackupTimeAdjustment")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupTimeAdjustmentTicks");

                    b.Property<string>("CustomAgeGroupString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomGender")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomRound")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomStroke")
                        .HasColumnType("TEXT");

                    b.Property<int>("Distance")
                        .HasColumnType("INTEGER");

                    b.Property<string>("EventTag")
                        .HasColumnType("TEXT");

                    b.Property<bool>("FalseStart")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FinishEnd")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FirstLane")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Gender")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HeatNumber")
                        .HasColumnType("INTEGER");

                    // HeatStatus is stored beside the IsFinished and IsRunning flags. The schema
                    // does not keep these three consistent with each other, so code that changes
                    // one has to update the others itself.
                    b.Property<int>("HeatStatus")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsCustom")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsFinished")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsRelay")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsRunning")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LowerAge")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NumberOfRelaySwimmers")
                        .HasColumnType("INTEGER");

                    // The property type is int?, but IsRequired makes the column NOT NULL. With
                    // the unique index below, each PerformanceMetrics row can back at most one
                    // heat, so saving a new heat needs its own PerformanceMetrics row saved with
                    // it or before it.
                    b.Property<int?>("PerformanceMetricsId")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("PoolLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PoolUnit")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceNumber")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceOptions")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Round")
                        .HasColumnType("INTEGER");

                    b.Property<int>("StartEnd")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("StartTime")
                        .HasColumnType("TEXT");

                    b.Property<int>("StartType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Stroke")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SwimEventId")
                        .HasColumnType("INTEGER");

                    // TimingResolution is stored per heat as well as in both settings tables; the
                    // heat keeps its own value, independent of those tables.
                    b.Property<int>("TimingResolution")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("UpperAge")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // The unique index is what makes the PerformanceMetrics relationship
                    // one-to-one in the database: inserting a second heat that names an already
                    // used metrics row fails.
                    b.HasIndex("PerformanceMetricsId")
                        .IsUnique();

                    b.HasIndex("SwimEventId");

                    b.ToTable("SwimHeats");
                });

            // SwimMeet has no foreign keys. Sessions, Teams and RecordTags depend on it with
            // cascading deletes, and each of those cascades further down its own relationships.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("EndDate")
                        .HasColumnType("TEXT");

                    b.Property<int>("GoverningBody")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Host")
                        .HasColumnType("TEXT");

                    // The three scoring counts and the two points strings are stored separately.
                    // IndividualPointsString and RelayPointsString are free TEXT, so their format,
                    // and whether they agree with the place counts, is up to the code that reads
                    // them.
                    b.Property<int>("HowManyIndividualPlacesToScore")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HowManyRelayPlacesToScore")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HowManyToScorePerTeam")
                        .HasColumnType("INTEGER");

                    b.Property<string>("IndividualPointsString")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsArchived")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Location")
                        .HasColumnType("TEXT");

                    b.Property<string>("RelayPointsString")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("StartDate")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("SwimMeets");
                });

            // Team rows belong to a SwimMeet; deleting a team deletes its athletes, as the first
            // relationship block below configures.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Abbreviation")
                        .HasColumnType("TEXT");

                    b.Property<string>("FullName")
                        .HasColumnType("TEXT");

                    b.Property<string>("ShortName")
                        .HasColumnType("TEXT");

                    b.Property<int>("SwimMeetId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SwimMeetId");

                    b.ToTable("Teams");
                });

            // PerCourseLaneMapping rows belong to a SessionSpecificSettings row through
            // SessionSpecificSettingsId. The separate SessionId column has no relationship or
            // index, so the database neither checks it nor keeps it in step with the settings
            // row's own SessionId.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.PerCourseLaneMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // CourseId is a plain required integer with no index or unique constraint, so
                    // several mappings under the same settings row may share a CourseId.
                    b.Property<int>("CourseId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FarEndAdvancedLaneMappingString")
                        .HasColumnType("TEXT");

                    b.Property<int>("FarEndLaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LanesInPool")
                        .HasColumnType("INTEGER");

                    b.Property<string>("NearEndAdvancedLaneMappingString")
                        .HasColumnType("TEXT");

                    b.Property<int>("NearEndLaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionSpecificSettingsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SessionSpecificSettingsId");

                    b.ToTable("PerCourseLaneMapping");
                });

            // ScoreboardMapping has the same columns as SessionSpecificScoreboardMapping apart
            // from its owner key: this one hangs off SwimmingSettings, the other off one
            // SessionSpecificSettings row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("ChannelNumber")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDynamicModule")
                        .HasColumnType("INTEGER");

                    // MappedModule is nullable, so a channel can be stored with no module mapped.
                    b.Property<int?>("MappedModule")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SwimmingSettingsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMappings");
                });

            // Rows here are deleted along with their SessionSpecificSettings row, and so also when
            // the owning session is deleted.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("ChannelNumber")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDynamicModule")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("MappedModule")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionSpecificSettingsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SessionSpecificSettingsId");

                    b.ToTable("SessionSpecificScoreboardMapping");
                });

            // SessionSpecificSettings holds one session's copy of many options that
            // SwimmingSettings keeps globally, often under the same names. The schema has no link
            // between the two tables, so a session's row does not follow later changes to the
            // global row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AllowPerLaneDistanceSetting")
                        .HasColumnType("INTEGER");

                    b.Property<string>("AlwaysOffLanesString")
                        .HasColumnType("TEXT");

                    b.Property<bool>("AutomaticallyAdjustLaneMalfunction")
                        .HasColumnType("INTEGER");

                    // The adjustment, interval, delay and time values below are non-nullable longs
                    // stored under Ticks column names, so each row always holds a number, 0 when
                    // none was set.
                    b.Property<long>("BackupButtonAdjustment")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupButtonAdjustmentTicks");

                    b.Property<long>("BackupComparisonInterval")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupComparisonIntervalTicks");

                    b.Property<int>("BlankRunningTime")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ClearLanesOnNextRace")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultFarEndMaxRaceDistance")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultFarEndOptions")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DefaultFarEndRelay")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DisableStartReactionForBackstroke")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EmulateTenLaneNumber")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EvenLengthRaceStartEnd")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventSkipMode")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FarEndAdvancedLaneMappingString")
                        .HasColumnType("TEXT");

                    b.Property<int>("FarEndCableHarnessLaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FarEndLaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<long>("FarEndPadDelay")
                        .HasColumnType("INTEGER")
                        .HasColumnName("FarEndPadDelayTicks");

                    b.Property<int>("FarEndPrimaryFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FarEndRelayJudgingDevice")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FirstLane")
                        .HasColumnType("INTEGER");

                    // The column carries a store default of true, used for any row inserted
                    // without a value for it. The SwimmingSettings column of the same name has the
                    // same default.
                    b.Property<bool>("KeepTimesOnBoardForOffLanesAfterReset")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<int>("LanesInPool")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LengthsCountDirection")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("MissedTouchWarning")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ModuleOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ModulesUsed")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NameCasing")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NameFormat")
                        .HasColumnType("INTEGER");

                    b.Property<string>("NearEndAdvancedLaneMappingString")
                        .HasColumnType("TEXT");

                    b.Property<int>("NearEndCableHarnessLaneMapping")
                        .HasColumnType("INTEGER");

                    // The property is NearEndLaneMapping but the column is LaneMapping, the same
                    // column name Session uses. Raw SQL against this table must say LaneMapping,
                    // while FarEndLaneMapping keeps its own name.
                    b.Property<int>("NearEndLaneMapping")
                        .HasColumnName("LaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<long>("NearEndPadDelay")
                        .HasColumnType("INTEGER")
                        .HasColumnName("NearEndPadDelayTicks");

                    b.Property<int>("NearEndPrimaryFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NearEndRelayJudgingDevice")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OddLengthRaceStartEnd")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("OnlyUseBackstrokeStartReactionForBackstrokeEvents")
                        .HasColumnType("INTEGER");

                    b.Property<long>("PadDelayAtStart")
                        .HasColumnType("INTEGER")
                        .HasColumnName("PadDelayAtStartTicks");

                    b.Property<int>("PoolLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PoolUnit")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PostIntermediatePlaces")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PromoteInputsFarEnd")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PromoteInputsNearEnd")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("RecordBackupSplits")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RecordFlag")
                        .HasColumnType("INTEGER");

                    b.Property<long>("RelayJudgingInterval")
                        .HasColumnType("INTEGER")
                        .HasColumnName("RelayJudgingIntervalTicks");

                    // A store default of 3 applies to rows inserted without this column.
                    // SwimmingSettings sets the same default on its own ScoreboardDisplayForDq,
                    // while ScoreboardDisplayForMissedFinish has no default in either table.
                    b.Property<int>("ScoreboardDisplayForDq")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(3);

                    b.Property<int>("ScoreboardDisplayForMissedFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardIntensity")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ScoreboardPhasingEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ScoreboardPhasingTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("ScoreboardPhasingTimeTicks");

                    b.Property<bool>("ScoreboardSingleLineIncludePlaceOrder")
                        .HasColumnType("INTEGER");

                    // As with the serial course string on Session, ValueGeneratedOnAdd plus a
                    // default means a null value is left out of the insert and the column default
                    // is stored and read back into the entity instead.
                    b.Property<string>("ScoreboardSingleLineModuleListString")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<int>("ScoreboardSingleLineStepCount")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ScoreboardSingleLineStepTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("ScoreboardSingleLineStepTimeTicks");

                    b.Property<int>("ScoreboardSplits")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowSecondsOnTimeOfDay")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowStartReactionTimes")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("SkipBlanksWhilePhasing")
                        .HasColumnType("INTEGER");

                    // Here the Ticks suffix goes before the digit: property SplitDisplayTime1 maps
                    // to column SplitDisplayTimeTicks1, and SplitDisplayTime2 to
                    // SplitDisplayTimeTicks2.
                    b.Property<long>("SplitDisplayTime1")
                        .HasColumnType("INTEGER")
                        .HasColumnName("SplitDisplayTimeTicks1");

                    b.Property<long>("SplitDisplayTime2")
                        .HasColumnType("INTEGER")
                        .HasColumnName("SplitDisplayTimeTicks2");

                    b.Property<int>("TimingResolution")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Use24HourClock")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseChampionshipSeedingForMmData")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // The unique index on SessionId allows at most one settings row per session,
                    // which is what lets Session.Settings be a single reference. Inserting a
                    // second row for the same session fails.
                    b.HasIndex("SessionId")
                        .IsUnique();

                    b.ToTable("SessionSpecificSettings");
                });

            // SwimmingSettings has no foreign keys and is referenced only by ScoreboardMapping.
            // Its Default-prefixed columns sit beside hardware, wireless, output and printing
            // settings in the same row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AllowPerLaneDistanceSetting")
                        .HasColumnType("INTEGER");

                    // A store default of true applies to rows inserted without this column.
                    b.Property<bool>("ArchLightOnDuringRaces")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool>("AutomaticallyAdjustLaneMalfunction")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BackupButtonAdjustment")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupButtonAdjustmentTicks");

                    b.Property<long>("BackupComparisonInterval")
                        .HasColumnType("INTEGER")
                        .HasColumnName("BackupComparisonIntervalTicks");

                    b.Property<byte>("BeeperVolume")
                        .HasColumnType("INTEGER");

                    // BlackDiamondOutputProtocol and BlueSquareOutputProtocol both default to 1 in
                    // the database, while their primary-pool columns are nullable with no default.
                    b.Property<int>("BlackDiamondOutputProtocol")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<int?>("BlackDiamondPrimaryPool")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BlankRunningTime")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BlueSquareOutputProtocol")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<int?>("BlueSquarePrimaryPool")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ClearLanesOnNextRace")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DefaultAlwaysOffLanesString")
                        .HasColumnType("TEXT");

                    b.Property<int>("DefaultFarEndCableHarnessLaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultFarEndLaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultFarEndMaxRaceDistance")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultFarEndOptions")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DefaultFarEndRelay")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultFirstLane")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultLaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultLanesInPool")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultNearEndCableHarnessLaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultPoolLength")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DefaultPoolUnit")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DefaultScoreboardPhasingEnabled")
                        .HasColumnType("INTEGER");

                    // The column name differs from the property by more than the Ticks suffix:
                    // property DefaultScoreboardPhasingTime maps to column
                    // DefaultDefaultScoreboardPhasingTimeTicks, and raw SQL has to use that column
                    // name exactly.
                    b.Property<long>("DefaultScoreboardPhasingTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("DefaultDefaultScoreboardPhasingTimeTicks");

                    b.Property<bool>("DefaultScoreboardSingleLineIncludePlaceOrder")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DefaultScoreboardSingleLineModuleListString")
                        .HasColumnType("TEXT");

                    b.Property<int>("DefaultScoreboardSingleLineStepCount")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DefaultScoreboardSingleLineStepTime")
                        .HasColumnType("INTEGER")
                        .HasColumnName("DefaultScoreboardSingleLineStepTimeTicks");

                    b.Property<bool>("DefaultSkipBlanksWhilePhasing")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DisableStartReactionForBackstroke")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EmulateTenLaneNumber")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableWireless")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EvenLengthRaceStartEnd")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventSkipMode")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FarEndAdvancedLaneMappingString")
                        .HasColumnType("TEXT");

                    // The two cable harness end columns have different defaults, 2 for the far end
                    // and 1 for the near end; the pool columns after them both default to 1.
                    b.Property<int>("FarEndCableHarnessEnd")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(2);

                    // This is a nullable column with a default of 1: a row inserted without it
                    // gets 1, while an explicit null is still accepted.
                    b.Property<int?>("FarEndCableHarnessPool")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<long>("FarEndPadDelay")
                        .HasColumnType("INTEGER")
                        .HasColumnName("FarEndPadDelayTicks");

                    b.Property<int>("FarEndPrimaryFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FarEndRelayJudgingDevice")
                        .HasColumnType("INTEGER");

                    b.Property<int>("GoverningBody")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("KeepTimesOnBoardForOffLanesAfterReset")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<int>("LengthsCountDirection")
                        .HasColumnType("INTEGER");

                    // The default of 0 here matches the value a non-nullable int would get anyway.
                    b.Property<int>("MMAlphaUdpServiceMode")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(0);

                    b.Property<bool>("MissedTouchWarning")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ModuleOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ModulesUsed")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NameCasing")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NameFormat")
                        .HasColumnType("INTEGER");

                    b.Property<string>("NearEndAdvancedLaneMappingString")
                        .HasColumnType("TEXT");

                    b.Property<int>("NearEndCableHarnessEnd")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<int?>("NearEndCableHarnessPool")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<long>("NearEndPadDelay")
                        .HasColumnType("INTEGER")
                        .HasColumnName("NearEndPadDelayTicks");

                    b.Property<int>("NearEndPrimaryFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NearEndRelayJudgingDevice")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OddLengthRaceStartEnd")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("OnlyUseBackstrokeStartReactionForBackstrokeEvents")
                        .HasColumnType("INTEGER");

                    b.Property<long>("PadDelayAtStart")
                        .HasColumnType("INTEGER")
                        .HasColumnName("PadDelayAtStartTicks");

                    b.Property<int>("PaperSize")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PostIntermediatePlaces")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PrintSponsorMessage")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PromoteInputsFarEnd")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PromoteInputsNearEnd")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("RecordBackupSplits")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RecordFlag")
                        .HasColumnType("INTEGER");

                    b.Property<long>("RelayJudgingInterval")
                        .HasColumnType("INTEGER")
                        .HasColumnName("RelayJudgingIntervalTicks");

                    b.Property<int>("ScoreboardDisplayForDq")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(3);

                    b.Property<int>("ScoreboardDisplayForMissedFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardIntensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardSplits")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowSecondsOnTimeOfDay")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowStartReactionTimes")
                        .HasColumnType("INTEGER");

                    b.Property<long>("SplitDisplayTime1")
                        .HasColumnType("INTEGER")
                        .HasColumnName("SplitDisplayTimeTicks1");

                    b.Property<long>("SplitDisplayTime2")
                        .HasColumnType("INTEGER")
                        .HasColumnName("SplitDisplayTimeTicks2");

                    // TimerStartInputEnd and TimerStartInputPool default to 1, while
                    // TimerStartInputSpeedLightSegment is nullable with no default, so a row
                    // inserted without it stores null.
                    b.Property<int>("TimerStartInputEnd")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<int?>("TimerStartInputPool")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<int?>("TimerStartInputSpeedLightSegment")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TimingResolution")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Use24HourClock")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseChampionshipSeedingForMmData")
                        .HasColumnType("INTEGER");

                    // The wireless channel and pan are bytes kept in INTEGER columns, and
                    // WirelessPrimaryPool is nullable with no default.
                    b.Property<byte>("WirelessChannel")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("WirelessPan")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("WirelessPrimaryPool")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("SwimmingSettings");
                });

            // The second pass adds foreign-key relationships, one dependent entity per block, now
            // that every entity exists. Athlete requires a Team, and the database deletes a team's
            // athletes along with it.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                        .WithMany("Athletes")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    
                    // The Navigation calls after each relationship refer to navigations that
                    // HasOne has just created on this entity. A name given here must already exist
                    // from a relationship above, or the builder throws.
                    b.Navigation("Team");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    // WithMany() with no name means Athlete has no collection of lanes. There is
                    // no IsRequired, so AthleteId may be null, and Restrict blocks deleting an
                    // athlete that any lane still names.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // The heat relationship is required and cascades: deleting a heat removes its
                    // lanes in the database, and through them their splits and relay athlete rows.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "SwimHeat")
                        .WithMany("Lanes")
                        .HasForeignKey("SwimHeatId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Athlete");

                    b.Navigation("SwimHeat");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    // Record tags are required children of a meet and are deleted with it.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("RecordTags")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SwimMeet");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    // Record times are required children of an event; deleting an event removes
                    // its record times along with its heats.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("RecordTimes")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SwimEvent");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
                {
                    // As with Lane, Restrict on the athlete link means an athlete still named by a
                    // relay row cannot be deleted, and Athlete has no collection of relay rows.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // The lane link is optional but cascades: deleting a lane deletes the relay
                    // rows that point at it, while rows with a null LaneId belong to no lane and
                    // are untouched.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("RelayAthletes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.Navigation("Athlete");

                    b.Navigation("Lane");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    // Sessions are required children of a meet; the Cascade here starts the chain
                    // that removes a session's events, start lists and settings when its meet is
                    // deleted.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Sessions")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    
                    b.Navigation("SwimMeet");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    // Splits are required children of a lane and are deleted with it; this cascade
                    // is what removes split rows when a heat or event is deleted higher up.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                        .WithMany("SplitTimes")
                        .HasForeignKey("LaneId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // This is a self-reference with no inverse collection. Restrict means the
                    // database rejects deleting a split that another split still names as its
                    // previous one.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                        .WithMany()
                        .HasForeignKey("PreviousSplitId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("Lane");

                    b.Navigation("PreviousSplit");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
                {
                    // The null navigation name means StartList has no reference back to its
                    // Session. Only Session.StartLists navigates this relationship, and SessionId
                    // is the only link on the StartList side.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", null)
                        .WithMany("StartLists")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartListLane", b =>
                {
                    // This is an optional relationship with no back-reference, and it still
                    // cascades: deleting a start list deletes its lanes, while lanes with a null
                    // StartListId are left alone.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", null)
                        .WithMany("Lanes")
                        .HasForeignKey("StartListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    // NextSegment and PreviousSegment are two separate self-references, each with
                    // no inverse. Setting event A's NextSegment to B does not set B's
                    // PreviousSegment to A, so code that wants both links has to set both.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "NextSegment")
                        .WithMany()
                        .HasForeignKey("NextSegmentEventId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // PreviousSegment is stored in the PreviousNextSegmentEventId column; like
                    // NextSegment it is optional and uses Restrict.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "PreviousSegment")
                        .WithMany()
                        .HasForeignKey("PreviousNextSegmentEventId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Events are required children of a session and cascade, so deleting a session
                    // removes its events and everything below them.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithMany("Events")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("NextSegment");

                    b.Navigation("PreviousSegment");

                    b.Navigation("Session");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    // This is a one-to-one link with the key on SwimHeat, named explicitly because
                    // EF cannot infer which side holds it. PerformanceMetrics is the principal, so
                    // deleting a metrics row cascades to delete its heat and that heat's lanes,
                    // while deleting a heat leaves its metrics row in place.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                        .WithOne("SwimHeat")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Heats are required children of an event. Deleting an event deletes its
                    // heats, each heat's lanes, and each lane's splits and relay rows as one chain
                    // of database cascades.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("Heats")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("PerformanceMetrics");

                    b.Navigation("SwimEvent");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
                {
                    // Teams are required children of a meet and cascade to their athletes.
                    // Deleting a meet still depends on no lane or relay row naming those athletes,
                    // because those links use Restrict.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Teams")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SwimMeet");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.PerCourseLaneMapping", b =>
                {
                    // There is no back-reference here; only
                    // SessionSpecificSettings.PerCourseLaneMappings navigates to these rows, and
                    // they are deleted with their settings row.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", null)
                        .WithMany("PerCourseLaneMappings")
                        .HasForeignKey("SessionSpecificSettingsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    // Global scoreboard mappings are required children of SwimmingSettings,
                    // reached only through SwimmingSettings.ScoreboardMappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", null)
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
                {
                    // Session-level scoreboard mappings use the same collection name,
                    // ScoreboardMappings, but on SessionSpecificSettings, and are deleted with
                    // that row.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", null)
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SessionSpecificSettingsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    // HasForeignKey names SessionSpecificSettings as the dependent, so SessionId
                    // lives on the settings row. Session is the principal: deleting a session
                    // deletes its settings and, through them, their per-course lane mappings and
                    // scoreboard mappings.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithOne("Settings")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", "SessionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Session");
                });

            // The third pass marks the navigations on the principal side, the collections and
            // single references each relationship exposed through WithMany or WithOne. They come
            // last because the relationships that create them must be configured first.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Navigation("RelayAthletes");

                    b.Navigation("SplitTimes");
                });

            // This is the single reference back from a metrics row to the one heat that uses it,
            // created by the WithOne in the SwimHeat block.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", b =>
                {
                    b.Navigation("SwimHeat");
                });

            // A session exposes its events and start lists as collections and its settings as a
            // single reference, matching the unique SessionId index on SessionSpecificSettings.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.Navigation("Events");

                    b.Navigation("Settings");

                    b.Navigation("StartLists");
                });

            // These are the start-list lanes created by the relationship in the StartListLane
            // block above.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
                {
                    b.Navigation("Lanes");
                });

            // An event navigates to its heats and record times; its two segment links have no
            // inverse and appear only in the SwimEvent block of the second pass.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    b.Navigation("Heats");

                    b.Navigation("RecordTimes");
                });

            // This is the heat's collection of lanes, the inverse of Lane.SwimHeat.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    b.Navigation("Lanes");
                });

            // A meet is the only principal with three child collections: record tags, sessions and
            // teams.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", b =>
                {
                    b.Navigation("RecordTags");

                    b.Navigation("Sessions");

                    b.Navigation("Teams");
                });

            // This is a team's athletes, the inverse of the required Athlete.Team relationship.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
                {
                    b.Navigation("Athletes");
                });

            // These are the two child collections of a session's settings, each deleted with the
            // settings row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    b.Navigation("PerCourseLaneMappings");

                    b.Navigation("ScoreboardMappings");
                });

            // SwimmingSettings exposes only ScoreboardMappings; no other entity in this model has
            // a relationship to it.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
                {
                    b.Navigation("ScoreboardMappings");
                });
#pragma warning restore 612, 618
        }
    }
}
