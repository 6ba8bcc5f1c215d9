/*
 * Adds a non-null boolean column, UseChampionshipSeedingForMmData, to both the SwimmingSettings
 * and SessionSpecificSettings tables, filling existing rows with false, and drops the same two
 * columns on rollback. Up and Down mirror each other: each touches the same two tables and nothing
 * else. BuildTargetModel describes every entity, column, index and relationship as the schema
 * stands once Up has run. The only new element in that model is the new property on the two
 * settings entities. EF Core's migration runner chooses which method to call and records the
 * migration id in its history table.
 */
namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using LanviTia.Gen7.Swimming.Common.DatabaseModels;

    /// <summary>
    /// Binds this migration to SwimmingContext. EF Core picks up a migration only for the context
    /// named in this attribute, so another context in the same assembly would never apply it.
    /// </summary>
    [DbContext(typeof(SwimmingContext))]
    [Migration("20230721162234_Added_UseChampionshipSeedingForMmData_Setting")]
    public class Added_UseChampionshipSeedingForMmData_Setting : Migration
    {
        /// <summary>
        /// Returns the schema to its state before this migration. Any true values stored in either
        /// new column are lost: dropping a column discards its data, and a later Up recreates both
        /// columns with false.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops the global settings column first. Neither new column is a key, a foreign key
            // or part of an index, so the two drops do not depend on each other and could run in
            // either order.
            migrationBuilder.DropColumn(
                name: "UseChampionshipSeedingForMmData",
                table: "SwimmingSettings");

            // Removes the per-session copy of the flag, undoing the second AddColumn in Up.
            migrationBuilder.DropColumn(
                name: "UseChampionshipSeedingForMmData",
                table: "SessionSpecificSettings");
        }

        /// <summary>
        /// Adds the flag to both settings tables with identical definitions. These match the bool
        /// properties of the same name that BuildTargetModel gives SwimmingSettings and
        /// SessionSpecificSettings.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite will not add a NOT NULL column to a table without a non-null default, so
            // defaultValue false is what lets this step run on a populated table. For example, a
            // SwimmingSettings row saved before the upgrade reads back with the flag false.
            // INTEGER holds the bool as 0 or 1.
            migrationBuilder.AddColumn<bool>(
                name: "UseChampionshipSeedingForMmData",
                table: "SwimmingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Same definition for the per-session table. The unique SessionId index below allows
            // at most one row per session, and each existing row gains the column set to false.
            migrationBuilder.AddColumn<bool>(
                name: "UseChampionshipSeedingForMmData",
                table: "SessionSpecificSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Describes the complete model after Up has run: every entity by full type name, each
        /// property with its store type and column name, and all keys, indexes and relationships.
        /// EF Core uses this as the migration's target model instead of reading the entity classes,
        /// so it has to agree with the schema Up produces. Editing only this method changes no
        /// table.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "5.0.17");

            // Each entity is addressed by its full type name as a string. EF Core merges repeated
            // Entity calls for the same name, so the properties here and the relationship and
            // navigation blocks further down all describe the one Athletes table.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
            {
                // ValueGeneratedOnAdd on the int key means the store assigns Id on insert. EF
                // leaves an Id of 0 out of the INSERT and reads back the generated value. Every
                // entity in this model declares its Id this way.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<int>("AthleteStatus")
                    .HasColumnType("INTEGER");

                b.Property<string>("FamilyName")
                    .HasColumnType("TEXT");

                b.Property<int>("Gender")
                    .HasColumnType("INTEGER");

                b.Property<string>("GivenName")
                    .HasColumnType("TEXT");

                b.Property<int>("TeamId")
                    .HasColumnType("INTEGER");

                // Like every bool in this model, this property is stored in an INTEGER column
                // holding 0 or 1.
                b.Property<bool>("UseEastAsianNameOrder")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // Indexes the foreign key column, so loading a team's athletes and running the
                // cascade delete from Team can use the index instead of scanning every athlete.
                b.HasIndex("TeamId");

                b.ToTable("Athletes");
            });

            // Lane holds one row per lane in a heat: an optional athlete, status flags, places,
            // points and several families of times. The times are nullable longs whose columns
            // carry a Ticks suffix, so the column names differ from the property names used in
            // code.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // Nullable, so a lane row can exist with no athlete. The Restrict rule further
                // down prevents deleting an athlete while any lane still points at it.
                b.Property<int?>("AthleteId")
                    .HasColumnType("INTEGER");

                b.Property<int>("AthleteStatus")
                    .HasColumnType("INTEGER");

                // HasColumnName maps property BackupATime to column BackupATimeTicks. Hand-written
                // SQL, and any later migration that touches this column, must use the column name.
                // The same holds for every Ticks-suffixed time below.
                b.Property<long?>("BackupATime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("BackupATimeTicks");

                b.Property<long?>("BackupBTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("BackupBTimeTicks");

                b.Property<long?>("BackupCTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("BackupCTimeTicks");

                b.Property<long?>("CalculatedBackupTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("CalculatedBackupTimeTicks");

                b.Property<long?>("CalculatedWatchTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("CalculatedWatchTimeTicks");

                // Six discard flags follow, one per backup and watch source A, B and C. Each is a
                // separate non-null 0/1 column with no constraint tying it to its time column.
                b.Property<bool>("DiscardBackupATime")
                    .HasColumnType("INTEGER");

                b.Property<bool>("DiscardBackupBTime")
                    .HasColumnType("INTEGER");

                b.Property<bool>("DiscardBackupCTime")
                    .HasColumnType("INTEGER");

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

                b.Property<int>("LaneNumber")
                    .HasColumnType("INTEGER");

                b.Property<int>("LaneOffReason")
                    .HasColumnType("INTEGER");

                b.Property<int>("LengthsRequired")
                    .HasColumnType("INTEGER");

                // Each Original*Time column is a separate nullable tick column next to its working
                // counterpart. The model sets no rule linking the two, so any copying between them
                // happens in whatever code writes lanes.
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

                // Both place columns are nullable, so a lane with no place assigned stores NULL
                // rather than 0.
                b.Property<int?>("PlaceInEvent")
                    .HasColumnType("INTEGER");

                b.Property<int?>("PlaceInHeatNumber")
                    .HasColumnType("INTEGER");

                // SQLite has no decimal type, so the EF Core SQLite provider keeps decimals as
                // TEXT. Sorting or comparing PointsScored inside SQL therefore works on strings:
                // for example, "10" sorts before "9".
                b.Property<decimal?>("PointsScored")
                    .HasColumnType("TEXT");

                b.Property<long?>("StartReaction")
                    .HasColumnType("INTEGER")
                    .HasColumnName("StartReactionTicks");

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

                // Lane has two indexes, one for each foreign key column, AthleteId and SwimHeatId.
                // These support the Restrict check on athletes and the cascade from heats.
                b.HasKey("Id");

                b.HasIndex("AthleteId");

                b.HasIndex("SwimHeatId");

                b.ToTable("Lanes");
            });

            // PerformanceMetrics holds a row of numeric counters referenced one-to-one by a
            // SwimHeat. The unique index on SwimHeat.PerformanceMetricsId keeps any two heats from
            // sharing a row.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // Five numbered groups of three int counters, BP1 to BP5, come first, then CAN,
                // buffer and main-loop counters. None is nullable and none has a store default, so
                // a value not set in code is written as the C# default 0.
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

                // These four delay values are longs, as is MoreThanOneTickInMainLoopCounter, while
                // most other counters are ints. SQLite stores both in the same INTEGER type, so
                // the C# type alone sets their range.
                b.Property<long>("Can0MaxNegMsgBusDelay")
                    .HasColumnType("INTEGER");

                b.Property<long>("Can0MaxPosMsgBusDelay")
                    .HasColumnType("INTEGER");

                b.Property<long>("Can1MaxNegMsgBusDelay")
                    .HasColumnType("INTEGER");

                b.Property<long>("Can1MaxPosMsgBusDelay")
                    .HasColumnType("INTEGER");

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

                // Declared as byte in C#, so the properties hold 0 to 255, though the column is a
                // general INTEGER.
                b.Property<byte>("Uart0OutBufferQty")
                    .HasColumnType("INTEGER");

                b.Property<byte>("Uart0OutFilling")
                    .HasColumnType("INTEGER");

                // The table has no foreign key of its own. The link to SwimHeat is defined from
                // the heat side with the foreign key on SwimHeat.
                b.HasKey("Id");

                b.ToTable("PerformanceMetrics");
            });

            // RecordTag rows belong to a swim meet through SwimMeetId and are deleted with it.
            // Order is a plain int with no unique index, so two tags in one meet may share an
            // Order value.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("Code")
                    .HasColumnType("TEXT");

                b.Property<bool>("IsTimeStandard")
                    .HasColumnType("INTEGER");

                b.Property<int>("Order")
                    .HasColumnType("INTEGER");

                b.Property<int>("SwimMeetId")
                    .HasColumnType("INTEGER");

                b.Property<bool>("UsedForScoreboard")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.HasIndex("SwimMeetId");

                // The table name here is RecordTag, unlike the RecordTimes table below, so SQL
                // must use each name exactly as mapped.
                b.ToTable("RecordTag");
            });

            // RecordTime rows belong to one SwimEvent and are deleted with it. They share Code,
            // IsTimeStandard, Order and UsedForScoreboard with RecordTag, but the model defines no
            // relationship between the two tables, so any matching by Code happens outside the
            // database.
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

                // Time is nullable and stored in column TimeTicks, so a row can exist with no time
                // recorded.
                b.Property<long?>("Time")
                    .HasColumnType("INTEGER")
                    .HasColumnName("TimeTicks");

                b.Property<bool>("UsedForScoreboard")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.HasIndex("SwimEventId");

                b.ToTable("RecordTimes");
            });

            // RelayAthlete links an athlete to a lane at an ExchangePosition. Both foreign keys
            // are nullable. Deleting the lane removes its entries by cascade, while deleting a
            // referenced athlete is refused by Restrict.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<int?>("AthleteId")
                    .HasColumnType("INTEGER");

                // No unique index covers LaneId together with ExchangePosition, so the schema does
                // not stop two entries in one lane from sharing a position.
                b.Property<int>("ExchangePosition")
                    .HasColumnType("INTEGER");

                b.Property<int?>("LaneId")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.HasIndex("AthleteId");

                b.HasIndex("LaneId");

                b.ToTable("RelayAthletes");
            });

            // Session belongs to a SwimMeet and is the principal for its events, its start lists
            // and at most one SessionSpecificSettings row. Deleting a session cascades to all
            // three.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // Nullable TEXT with no format enforced by the database. Any parsing of the list
                // happens in code.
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

                // SerialConfigId is a nullable int with no relationship or index in this model, so
                // the database does not check that it refers to anything.
                b.Property<int?>("SerialConfigId")
                    .HasColumnType("INTEGER");

                // ValueGeneratedOnAdd plus a store default: when an insert supplies a null string,
                // EF Core leaves the column out and the database writes "0,0,0,0" instead of NULL.
                b.Property<string>("SerialCourseConfigIdsString")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("TEXT")
                    .HasDefaultValue("0,0,0,0");

                b.Property<int>("SessionNumber")
                    .HasColumnType("INTEGER");

                // The SQLite provider keeps DateTime values as TEXT. This one is nullable, so a
                // session can have no start time.
                b.Property<DateTime?>("StartTime")
                    .HasColumnType("TEXT");

                b.Property<int>("SwimMeetId")
                    .HasColumnType("INTEGER");

                b.Property<string>("Tag")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("SwimMeetId");

                b.ToTable("Sessions");
            });

            // SplitTime holds a recorded split for one lane and is deleted with that lane. A split
            // can point to an earlier split through PreviousSplitId, forming a chain within the
            // table.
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

                b.Property<int>("End")
                    .HasColumnType("INTEGER");

                // Index is nullable while End and Length are not, so a split may carry no index
                // but always has an end and a length value, 0 when unset.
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

                // The CLR type is int?, but IsRequired makes the column NOT NULL, so every split
                // must belong to a lane and saving one with LaneId null fails.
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

                // Self-reference to another SplitTime, indexed below. Restrict means a split still
                // named as another split's previous split cannot be deleted by itself.
                b.Property<int?>("PreviousSplitId")
                    .HasColumnType("INTEGER");

                b.Property<long?>("RelayTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("RelayTimeTicks");

                // A non-nullable DateTime stored as TEXT. An unset value is saved as
                // DateTime.MinValue rather than NULL.
                b.Property<DateTime>("SplitAddTime")
                    .HasColumnType("TEXT");

                b.Property<long?>("SubtractiveTime")
                    .HasColumnType("INTEGER")
                    .HasColumnName("SubtractiveTimeTicks");

                b.HasKey("Id");

                b.HasIndex("LaneId");

                b.HasIndex("PreviousSplitId");

                b.ToTable("SplitTimes");
            });

            // StartList rows belong to a session and carry EventNumber and HeatNumber. No unique
            // index covers those columns, so the schema allows two lists with the same event and
            // heat numbers in one session.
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

                // RecordTime1 and RecordTime2 have no HasColumnName, so their columns keep the
                // property names, unlike the Ticks-suffixed time columns elsewhere.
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

            // StartListLane holds per-lane name, age and team text for a start list. StartListId
            // is nullable and the relationship is optional with cascade: rows without a list are
            // allowed, and rows of a deleted list are removed with it.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartListLane", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // Age is stored as TEXT, not a number, so numeric comparisons on it in SQL compare
                // strings.
                b.Property<string>("Age")
                    .HasColumnType("TEXT");

                b.Property<string>("FirstName")
                    .HasColumnType("TEXT");

                b.Property<int>("LaneNumber")
                    .HasColumnType("INTEGER");

                b.Property<string>("LastName")
                    .HasColumnType("TEXT");

                b.Property<int?>("StartListId")
                    .HasColumnType("INTEGER");

                b.Property<string>("Team")
                    .HasColumnType("TEXT");

                b.HasKey("Id");

                b.HasIndex("StartListId");

                b.ToTable("StartListLanes");
            });

            // SwimEvent belongs to a session and can link to next and previous segment events in
            // the same table. EventNumberString is a separate TEXT column next to the int
            // EventNumber, and nothing keeps the two in step.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<string>("CustomAgeGroupString")
                    .HasColumnType("TEXT");

                b.Property<string>("CustomString")
                    .HasColumnType("TEXT");

                b.Property<int>("Distance")
                    .HasColumnType("INTEGER");

                b.Property<int>("EventNumber")
                    .HasColumnType("INTEGER");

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

                // LowerAge and UpperAge are both nullable, and the model puts no check on their
                // order.
                b.Property<int?>("LowerAge")
                    .HasColumnType("INTEGER");

                // NextSegmentEventId and PreviousNextSegmentEventId are both self-references with
                // their own indexes below. Nothing in the model requires the two links to agree
                // with each other.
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

            // SwimHeat stores many event attributes in its own columns (Distance, Stroke, Gender,
            // ages, pool length and unit, start and finish ends) instead of reading them through
            // SwimEventId. A later change to the event row therefore does not alter existing heat
            // rows.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                // Non-nullable long in column BackupComparisonIntervalTicks. Unlike the lane
                // times, it has no NULL state, and an unset value is 0.
                b.Property<long>("BackupComparisonInterval")
                    .HasColumnType("INTEGER")
                    .HasColumnName("BackupComparisonIntervalTicks");

                b.Property<long>("BackupTimeAdjustment")
                    .HasColumnType("INTEGER")
                    .HasColumnName("BackupTimeAdjustmentTicks");

                b.Property<string>("CustomAgeGroupString")
                    .HasColumnType("TEXT");

                b.Property<string>("CustomString")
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

                // The CLR type is int?, but the column is NOT NULL. Every heat needs a
                // PerformanceMetrics row that exists already or is inserted in the same save, so
                // its Id is known.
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

                b.Property<int>("TimingResolution")
                    .HasColumnType("INTEGER");

                b.Property<int?>("UpperAge")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // The unique index turns the required reference into a one-to-one link: no two
                // heats can point at the same metrics row.
                b.HasIndex("PerformanceMetricsId")
                    .IsUnique();

                b.HasIndex("SwimEventId");

                b.ToTable("SwimHeats");
            });

            // SwimMeet has no foreign key and sits at the top of the cascade rules. Sessions,
            // teams and record tags cascade from it, and from sessions the cascades continue to
            // events, heats, lanes and splits.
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

                b.Property<int>("HowManyIndividualPlacesToScore")
                    .HasColumnType("INTEGER");

                b.Property<int>("HowManyRelayPlacesToScore")
                    .HasColumnType("INTEGER");

                b.Property<int>("HowManyToScorePerTeam")
                    .HasColumnType("INTEGER");

                // IndividualPointsString and RelayPointsString are plain nullable TEXT with no
                // format enforced by the database.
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

            // Team belongs to one meet and is the principal for its athletes, which are deleted
            // with it.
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

            // PerCourseLaneMapping belongs to a SessionSpecificSettings row and is deleted with
            // it. It repeats lane mapping columns for a given CourseId.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.PerCourseLaneMapping", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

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

                // SessionId here is an ordinary int column with no index and no relationship, so
                // the database checks only SessionSpecificSettingsId.
                b.Property<int>("SessionId")
                    .HasColumnType("INTEGER");

                b.Property<int>("SessionSpecificSettingsId")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.HasIndex("SessionSpecificSettingsId");

                b.ToTable("PerCourseLaneMapping");
            });

            // ScoreboardMapping rows belong to the global SwimmingSettings row. MappedModule is
            // nullable, so a channel can be stored without a module.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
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

                b.Property<int>("SwimmingSettingsId")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.HasIndex("SwimmingSettingsId");

                b.ToTable("ScoreboardMappings");
            });

            // Same columns as ScoreboardMapping, but each row is owned by a
            // SessionSpecificSettings row and stored in table SessionSpecificScoreboardMapping.
            // The two mapping tables are independent of each other.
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

            // SessionSpecificSettings holds one session's settings. Many of its columns share
            // names with SwimmingSettings, including the UseChampionshipSeedingForMmData flag that
            // Up adds. The unique SessionId index below limits it to one row per session.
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

                // Durations in this entity are non-nullable longs in Ticks-suffixed columns, so an
                // unset one is stored as 0, not NULL.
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

                // Store default of true: an insert that leaves this column out gets true rather
                // than 0.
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

                // Property NearEndLaneMapping is stored in column LaneMapping, so SQL and later
                // migrations must use LaneMapping for it, while FarEndLaneMapping keeps its own
                // name.
                b.Property<int>("NearEndLaneMapping")
                    .HasColumnType("INTEGER")
                    .HasColumnName("LaneMapping");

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

                // ValueGeneratedOnAdd with a store default: an insert that leaves this string null
                // gets the column default instead of NULL.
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

                // SplitDisplayTime1 and SplitDisplayTime2 map to SplitDisplayTimeTicks1 and
                // SplitDisplayTimeTicks2, with the digit after Ticks in the column name.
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

                // The per-session flag that Up adds. It is declared here as a non-null bool in an
                // INTEGER column, so the target model matches the column Up creates.
                b.Property<bool>("UseChampionshipSeedingForMmData")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                // Unique index on SessionId: at most one settings row per session. The one-to-one
                // relationship declared further down relies on this.
                b.HasIndex("SessionId")
                    .IsUnique();

                b.ToTable("SessionSpecificSettings");
            });

            // SwimmingSettings has no foreign key to any other entity; only ScoreboardMappings
            // point into it. Many column names share stems with SessionSpecificSettings columns,
            // some with a Default prefix added.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("INTEGER");

                b.Property<bool>("AllowPerLaneDistanceSetting")
                    .HasColumnType("INTEGER");

                // Store default of true, applied when an insert omits this column.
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

                // Several int settings in this entity carry store defaults: 1 here and for
                // BlueSquareOutputProtocol, and 0, 1 or 2 on later columns. The model keeps only
                // these numbers.
                b.Property<int>("BlackDiamondOutputProtocol")
                    .HasColumnType("INTEGER")
                    .HasDefaultValue(1);

                // The primary pool columns are nullable ints while their protocol columns are not,
                // so a pool can be left as NULL.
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

                // Property DefaultScoreboardPhasingTime is stored in column
                // DefaultDefaultScoreboardPhasingTimeTicks, and SQL must use that column name
                // exactly as written.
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

                b.Property<string>("FarEndAdvancedLaneMappingString")
                    .HasColumnType("TEXT");

                // In the database, FarEndCableHarnessEnd defaults to 2 and NearEndCableHarnessEnd
                // to 1. Both harness pool columns are nullable and default to 1.
                b.Property<int>("FarEndCableHarnessEnd")
                    .HasColumnType("INTEGER")
                    .HasDefaultValue(2);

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

                // The store default of 0 equals the C# default for int, so inserts through EF and
                // inserts through SQL that omit the column end up with the same value.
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

                // Global counterpart of the per-session flag. Up adds both columns with default
                // false, and Down drops both together.
                b.Property<bool>("UseChampionshipSeedingForMmData")
                    .HasColumnType("INTEGER");

                b.Property<byte>("WirelessChannel")
                    .HasColumnType("INTEGER");

                b.Property<byte>("WirelessPan")
                    .HasColumnType("INTEGER");

                b.Property<int?>("WirelessPrimaryPool")
                    .HasColumnType("INTEGER");

                b.HasKey("Id");

                b.ToTable("SwimmingSettings");
            });

            // Relationship blocks start here. Each repeats Entity for a type already described,
            // and EF Core merges the foreign keys and navigations into that same entity.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
            {
                // Required many-to-one: every athlete needs a team, and deleting a team deletes
                // its athletes by cascade.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                    .WithMany("Athletes")
                    .HasForeignKey("TeamId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Names the Team reference on Athlete as the navigation for the relationship just
                // configured.
                b.Navigation("Team");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
            {
                // WithMany() with no name means Athlete has no collection of lanes, so the link
                // can only be followed from Lane. Restrict blocks deleting an athlete while a lane
                // still refers to it.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                    .WithMany()
                    .HasForeignKey("AthleteId")
                    .OnDelete(DeleteBehavior.Restrict);

                // Required: every lane belongs to a heat and is deleted with it. The Lane cascades
                // further down then remove its split times and relay athletes.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "SwimHeat")
                    .WithMany("Lanes")
                    .HasForeignKey("SwimHeatId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("Athlete");

                b.Navigation("SwimHeat");
            });

            // Required link from tag to meet, with cascade, so deleting a meet removes its tags.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
            {
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                    .WithMany("RecordTags")
                    .HasForeignKey("SwimMeetId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("SwimMeet");
            });

            // Required link from record time to event, with cascade, so deleting an event removes
            // its record times.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
            {
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                    .WithMany("RecordTimes")
                    .HasForeignKey("SwimEventId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("SwimEvent");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
            {
                // Same unnamed, restricted link to Athlete as on Lane, so Athlete exposes no
                // collection of relay entries either.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                    .WithMany()
                    .HasForeignKey("AthleteId")
                    .OnDelete(DeleteBehavior.Restrict);

                // An optional relationship with cascade: LaneId may be NULL, but when it is set,
                // deleting that lane deletes the entry.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                    .WithMany("RelayAthletes")
                    .HasForeignKey("LaneId")
                    .OnDelete(DeleteBehavior.Cascade);

                b.Navigation("Athlete");

                b.Navigation("Lane");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
            {
                // Required link from session to meet, with cascade.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                    .WithMany("Sessions")
                    .HasForeignKey("SwimMeetId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("SwimMeet");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
            {
                // Required link from split to lane, with cascade, matching the NOT NULL LaneId
                // column above.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                    .WithMany("SplitTimes")
                    .HasForeignKey("LaneId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // WithMany() unnamed: a split knows its previous split, but that split holds no
                // list of followers. Restrict keeps a split from being deleted while another split
                // still names it as previous.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                    .WithMany()
                    .HasForeignKey("PreviousSplitId")
                    .OnDelete(DeleteBehavior.Restrict);

                b.Navigation("Lane");

                b.Navigation("PreviousSplit");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
            {
                // Null navigation name: StartList has no Session reference in the model, only the
                // SessionId column, while Session exposes the StartLists collection.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", null)
                    .WithMany("StartLists")
                    .HasForeignKey("SessionId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartListLane", b =>
            {
                // Optional cascade with no reference navigation: StartListLane exposes only
                // StartListId, and StartList exposes Lanes.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", null)
                    .WithMany("Lanes")
                    .HasForeignKey("StartListId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
            {
                // Both segment links use WithMany() and Restrict, so an event named as another
                // event's next or previous segment cannot be deleted until that link is cleared.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "NextSegment")
                    .WithMany()
                    .HasForeignKey("NextSegmentEventId")
                    .OnDelete(DeleteBehavior.Restrict);

                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "PreviousSegment")
                    .WithMany()
                    .HasForeignKey("PreviousNextSegmentEventId")
                    .OnDelete(DeleteBehavior.Restrict);

                // Required link from event to session, with cascade, so deleting a session removes
                // its events and, through them, heats and record times.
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
                // One-to-one with the foreign key on SwimHeat, named by full type because WithOne
                // alone does not tell EF Core which side holds the key. The cascade runs from
                // metrics to heat: deleting a PerformanceMetrics row deletes the heat that uses
                // it.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                    .WithOne("SwimHeat")
                    .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                // Required link from heat to event, with cascade, so deleting an event removes its
                // heats and, through them, their lanes.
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
                // Required link from team to meet, with cascade.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                    .WithMany("Teams")
                    .HasForeignKey("SwimMeetId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("SwimMeet");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.PerCourseLaneMapping", b =>
            {
                // No reference navigation on PerCourseLaneMapping. The SessionSpecificSettings
                // side exposes the PerCourseLaneMappings collection, and deleting a settings row
                // deletes its mappings.
                b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", null)
                    .WithMany("PerCourseLaneMappings")
                    .HasForeignKey("SessionSpecificSettingsId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
            {
                // Required cascade from the global settings row to its scoreboard mappings, with
                // no reference back from the mapping.
                b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", null)
                    .WithMany("ScoreboardMappings")
                    .HasForeignKey("SwimmingSettingsId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
            {
                // The collection on SessionSpecificSettings is also named ScoreboardMappings, the
                // same name SwimmingSettings uses. They are separate relationships on separate
                // types and tables.
                b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", null)
                    .WithMany("ScoreboardMappings")
                    .HasForeignKey("SessionSpecificSettingsId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
            {
                // One-to-one with the foreign key on SessionSpecificSettings. Together with the
                // unique SessionId index, this gives each session at most one settings row,
                // deleted with the session.
                b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                    .WithOne("Settings")
                    .HasForeignKey("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", "SessionId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("Session");
            });

            // The remaining blocks name the navigations on the principal side, completing the
            // relationships declared with WithMany or WithOne above. Each name must match a string
            // used there.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
            {
                b.Navigation("RelayAthletes");

                b.Navigation("SplitTimes");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", b =>
            {
                // Reference from a metrics row back to the one heat that points at it.
                b.Navigation("SwimHeat");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
            {
                // Session exposes Events, the single Settings row and StartLists, matching the
                // three relationships that name Session as principal.
                b.Navigation("Events");

                b.Navigation("Settings");

                b.Navigation("StartLists");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
            {
                b.Navigation("Lanes");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
            {
                b.Navigation("Heats");

                b.Navigation("RecordTimes");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
            {
                b.Navigation("Lanes");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", b =>
            {
                b.Navigation("RecordTags");

                b.Navigation("Sessions");

                b.Navigation("Teams");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
            {
                b.Navigation("Athletes");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
            {
                // Collections whose dependent side has no reference navigation, as configured in
                // the PerCourseLaneMapping and SessionSpecificScoreboardMapping blocks.
                b.Navigation("PerCourseLaneMappings");

                b.Navigation("ScoreboardMappings");
            });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
            {
                // The only navigation on the global settings entity, matching the
                // ScoreboardMapping relationship above.
                b.Navigation("ScoreboardMappings");
            });
#pragma warning restore 612, 618
        }
    }
}
