/*
 * Moves the SQLite schema used by SwimmingContext forward one step, and back again. Up adds
 * settings columns to SwimmingSettings and SessionSpecificSettings and a nullable
 * EventNumberString to SwimEvents. It then creates the PerCourseLaneMapping table, tied to
 * SessionSpecificSettings, and its index. Down removes exactly those pieces, dropping the new
 * table before any column. BuildTargetModel describes the entities, columns, indexes and
 * relationships as they stand after Up. EF Core reads it through the migration's TargetModel
 * property rather than from the live entity classes. Up and Down share no state; each is run on
 * its own by the migrations runner.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming;

/// <summary>
/// The DbContext attribute binds this migration to SwimmingContext, so only migrations applied for
/// that context pick it up. The Migration attribute's id is the key EF Core sorts migrations by. It
/// is also written into the migrations history table once Up succeeds. Changing the id would make a
/// database that already ran this step treat it as pending and try to add the same columns a second
/// time.
/// </summary>
[DbContext(typeof(SwimmingContext))]
[Migration("20230316201704_v2023.0_Migration")]
public class v20230_Migration : Migration
{
    /// <summary>
    /// Reverts Up on a database whose history lists this migration. The new table goes first
    /// because it holds the only foreign key added here, which points into SessionSpecificSettings.
    /// The column drops on that table then run with no table left referencing it. Every DropColumn
    /// names a column that Up adds: nine on SwimmingSettings, seven on SessionSpecificSettings and
    /// one on SwimEvents. Running Down and then Up gives back the same column set, but any values
    /// held in the dropped columns are lost and come back as defaults.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the table also removes its primary key, its foreign key and
        // IX_PerCourseLaneMapping_SessionSpecificSettingsId, so no separate DropIndex or
        // DropForeignKey call is needed. Every per-course mapping row stored since Up is discarded
        // with it.
        migrationBuilder.DropTable(
            name: "PerCourseLaneMapping");

        // ScoreboardDisplayForMissedFinish is among the last columns Up creates, and it is removed
        // first here. The remaining drops are grouped by table rather than kept in strict reverse
        // order. None of these columns carries an index or a foreign key, so the order between
        // them does not matter.
        migrationBuilder.DropColumn(
            name: "ScoreboardDisplayForMissedFinish",
            table: "SwimmingSettings");

        // The per-session copy of the same setting. The two settings tables gain parallel columns,
        // so most drops have a twin on the other table. ArchLightOnDuringRaces and
        // WirelessPrimaryPool exist only on SwimmingSettings. The skip-blanks flag is
        // DefaultSkipBlanksWhilePhasing on SwimmingSettings and SkipBlanksWhilePhasing on
        // SessionSpecificSettings.
        migrationBuilder.DropColumn(
            name: "ScoreboardDisplayForMissedFinish",
            table: "SessionSpecificSettings");

        // Removes the text column from SwimEvents. The integer EventNumber column is untouched, so
        // rows keep that value but lose any text stored here since Up.
        migrationBuilder.DropColumn(
            name: "EventNumberString",
            table: "SwimEvents");

        // Up added this flag with default true. If Up runs again after this drop, every existing
        // row gets true again, whatever value it held before Down.
        migrationBuilder.DropColumn(
            name: "ArchLightOnDuringRaces",
            table: "SwimmingSettings");

        // Integer setting that Up adds with default 0 on both settings tables; this is the
        // SwimmingSettings copy, and its twin is dropped further down.
        migrationBuilder.DropColumn(
            name: "BlankRunningTime",
            table: "SwimmingSettings");

        // DefaultFarEndMaxRaceDistance, DefaultFarEndOptions and DefaultFarEndRelay form a group.
        // The same three names also appear on SessionSpecificSettings and are dropped there below.
        migrationBuilder.DropColumn(
            name: "DefaultFarEndMaxRaceDistance",
            table: "SwimmingSettings");

        migrationBuilder.DropColumn(
            name: "DefaultFarEndOptions",
            table: "SwimmingSettings");

        migrationBuilder.DropColumn(
            name: "DefaultFarEndRelay",
            table: "SwimmingSettings");

        // Exists under this name only on SwimmingSettings. Its per-session counterpart,
        // SkipBlanksWhilePhasing, is the last column this method drops.
        migrationBuilder.DropColumn(
            name: "DefaultSkipBlanksWhilePhasing",
            table: "SwimmingSettings");

        // The second of the two SwimmingSettings columns that Up adds with a default of true.
        // Re-applying Up resets it to true on every row.
        migrationBuilder.DropColumn(
            name: "KeepTimesOnBoardForOffLanesAfterReset",
            table: "SwimmingSettings");

        // The only column Up adds to a settings table as nullable, so after Up old rows held NULL
        // here rather than a default. Dropping it discards any value set since then.
        migrationBuilder.DropColumn(
            name: "WirelessPrimaryPool",
            table: "SwimmingSettings");

        // From here on the drops target SessionSpecificSettings. The target model gives that table
        // a unique index on SessionId, so there is at most one row per session, and each value
        // dropped is that session's own value.
        migrationBuilder.DropColumn(
            name: "BlankRunningTime",
            table: "SessionSpecificSettings");

        // Per-session twin of DefaultFarEndMaxRaceDistance, added with default 0.
        migrationBuilder.DropColumn(
            name: "DefaultFarEndMaxRaceDistance",
            table: "SessionSpecificSettings");

        // Per-session twin of DefaultFarEndOptions, added with default 0.
        migrationBuilder.DropColumn(
            name: "DefaultFarEndOptions",
            table: "SessionSpecificSettings");

        // Per-session twin of DefaultFarEndRelay, added with default false.
        migrationBuilder.DropColumn(
            name: "DefaultFarEndRelay",
            table: "SessionSpecificSettings");

        // Per-session twin of KeepTimesOnBoardForOffLanesAfterReset, added with default true.
        migrationBuilder.DropColumn(
            name: "KeepTimesOnBoardForOffLanesAfterReset",
            table: "SessionSpecificSettings");

        // The last drop. After it, SessionSpecificSettings is back to the column set it had before
        // Up.
        migrationBuilder.DropColumn(
            name: "SkipBlanksWhilePhasing",
            table: "SessionSpecificSettings");
    }

    /// <summary>
    /// Applies the change in three stages: plain settings columns on both settings tables, then the
    /// three columns covered by the comment further down, then the new table and its index. SQLite
    /// allows ALTER TABLE ADD COLUMN with NOT NULL only when a non-null default is given, so each
    /// non-nullable AddColumn here carries a defaultValue. Existing rows take that default. For
    /// example, a SwimmingSettings row that existed before the upgrade reads ArchLightOnDuringRaces
    /// as 1 (true) and BlankRunningTime as 0 afterwards.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The bool is stored as INTEGER because SQLite has no boolean type. The default of true
        // matches HasDefaultValue(true) on the same property in the target model below.
        migrationBuilder.AddColumn<bool>(
            name: "ArchLightOnDuringRaces",
            table: "SwimmingSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: true);

        // Integer setting; 0 fills rows that already exist. The target model records no
        // HasDefaultValue for this property, so the 0 comes only from this call and from SQL
        // inserts that leave the column out.
        migrationBuilder.AddColumn<int>(
            name: "BlankRunningTime",
            table: "SwimmingSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);

        // Old rows start at 0. Code that reads this setting on a database upgraded through this
        // step sees 0 until the value is changed.
        migrationBuilder.AddColumn<int>(
            name: "DefaultFarEndMaxRaceDistance",
            table: "SwimmingSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);

        // Integer column with default 0, matching Property<int> for the same name in the target
        // model.
        migrationBuilder.AddColumn<int>(
            name: "DefaultFarEndOptions",
            table: "SwimmingSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);

        // Bool defaulting to false, so rows that existed before Up read as off.
        migrationBuilder.AddColumn<bool>(
            name: "DefaultFarEndRelay",
            table: "SwimmingSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: false);

        // Only SwimmingSettings has this column under this name. The per-session table gets
        // SkipBlanksWhilePhasing instead, further down.
        migrationBuilder.AddColumn<bool>(
            name: "DefaultSkipBlanksWhilePhasing",
            table: "SwimmingSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: false);

        // Defaults to true, like ArchLightOnDuringRaces. The target model repeats that default
        // with HasDefaultValue(true) on both settings tables.
        migrationBuilder.AddColumn<bool>(
            name: "KeepTimesOnBoardForOffLanesAfterReset",
            table: "SwimmingSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: true);

        // No default and nullable, so existing rows get NULL. This matches Property<int?> in the
        // target model, and code reading it has to handle null as well as a number.
        migrationBuilder.AddColumn<int>(
            name: "WirelessPrimaryPool",
            table: "SwimmingSettings",
            type: "INTEGER",
            nullable: true);

        // The per-session columns repeat the SwimmingSettings ones with the same defaults. A
        // session row that existed before Up therefore starts from these fixed defaults, not from
        // whatever the SwimmingSettings row holds.
        migrationBuilder.AddColumn<int>(
            name: "BlankRunningTime",
            table: "SessionSpecificSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);

        // Same 0 default as the SwimmingSettings copy.
        migrationBuilder.AddColumn<int>(
            name: "DefaultFarEndMaxRaceDistance",
            table: "SessionSpecificSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);

        // Same 0 default as the SwimmingSettings copy.
        migrationBuilder.AddColumn<int>(
            name: "DefaultFarEndOptions",
            table: "SessionSpecificSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);

        // Same false default as the SwimmingSettings copy.
        migrationBuilder.AddColumn<bool>(
            name: "DefaultFarEndRelay",
            table: "SessionSpecificSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: false);

        // Defaults to true on this table too, matching HasDefaultValue(true) for this property
        // under SessionSpecificSettings in the target model.
        migrationBuilder.AddColumn<bool>(
            name: "KeepTimesOnBoardForOffLanesAfterReset",
            table: "SessionSpecificSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: true);

        // Named without the Default prefix used on SwimmingSettings. Down drops it under this
        // exact name, so renaming it here means renaming it there too.
        migrationBuilder.AddColumn<bool>(
            name: "SkipBlanksWhilePhasing",
            table: "SessionSpecificSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: false);

        // These three columns are in this migration's target model; existing rows get 0 or null.
        migrationBuilder.AddColumn<int>(
            name: "ScoreboardDisplayForMissedFinish",
            table: "SwimmingSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);

        // Gets the same 0 default as the SwimmingSettings copy just above, so both tables start
        // from one value for existing rows.
        migrationBuilder.AddColumn<int>(
            name: "ScoreboardDisplayForMissedFinish",
            table: "SessionSpecificSettings",
            type: "INTEGER",
            nullable: false,
            defaultValue: 0);

        // Nullable TEXT, so existing events read NULL. It sits beside the integer EventNumber, and
        // no constraint links the two.
        migrationBuilder.AddColumn<string>(
            name: "EventNumberString",
            table: "SwimEvents",
            type: "TEXT",
            nullable: true);

        // Creates the table of per-course lane mappings that belong to a SessionSpecificSettings
        // row. The Sqlite:Autoincrement annotation emits AUTOINCREMENT, so SQLite does not hand
        // out the id of a deleted row again. The four mapping and count integers and the two id
        // columns are NOT NULL with no default. The two advanced-mapping strings are nullable
        // TEXT. The column list matches the PerCourseLaneMapping entity in BuildTargetModel, and
        // the two must stay in step.
        migrationBuilder.CreateTable(
            name: "PerCourseLaneMapping",
            columns: table => new
            {
                Id = table.Column<int>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true),
                CourseId = table.Column<int>(type: "INTEGER", nullable: false),
                FarEndAdvancedLaneMappingString = table.Column<string>(type: "TEXT", nullable: true),
                FarEndLaneMapping = table.Column<int>(type: "INTEGER", nullable: false),
                LanesInPool = table.Column<int>(type: "INTEGER", nullable: false),
                NearEndAdvancedLaneMappingString = table.Column<string>(type: "TEXT", nullable: true),
                NearEndLaneMapping = table.Column<int>(type: "INTEGER", nullable: false),
                SessionId = table.Column<int>(type: "INTEGER", nullable: false),
                SessionSpecificSettingsId = table.Column<int>(type: "INTEGER", nullable: false),
            },
            constraints: table =>
            {
                // Primary key on Id, named in the PK_<table> form used throughout this schema.
                table.PrimaryKey("PK_PerCourseLaneMapping", x => x.Id);
                // Only SessionSpecificSettingsId is constrained; SessionId and CourseId are plain
                // integers that the database does not check. With Cascade, deleting a
                // SessionSpecificSettings row deletes its mappings. The target model also cascades
                // SessionSpecificSettings from Sessions, so deleting a session removes its
                // mappings as well.
                table.ForeignKey(
                    name: "FK_PerCourseLaneMapping_SessionSpecificSettings_SessionSpecificSettingsId",
                    column: x => x.SessionSpecificSettingsId,
                    principalTable: "SessionSpecificSettings",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Indexes the foreign key column, which the target model also lists through HasIndex.
        // Without it, the cascade from SessionSpecificSettings and lookups by settings row would
        // have to scan the whole table.
        migrationBuilder.CreateIndex(
            name: "IX_PerCourseLaneMapping_SessionSpecificSettingsId",
            table: "PerCourseLaneMapping",
            column: "SessionSpecificSettingsId");
    }

    /// <summary>
    /// Describes the whole model as it stands after Up. Entities are named by string, so this
    /// description does not depend on the current entity classes. It runs in three passes: scalar
    /// properties, keys, indexes and table names per entity; then relationships; then
    /// principal-side navigations. Any column added or renamed in Up has to appear here under the
    /// same name and type, or the next model diff sees a change that never happened.
    /// </summary>
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
        // Records the EF Core product version stamped on this model; it does not change the
        // schema.
        modelBuilder.HasAnnotation("ProductVersion", "5.0.17");

        // Athletes belong to a team through the required TeamId. The index on TeamId backs the
        // cascade from Teams set up in the relationship pass.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
        {
            // ValueGeneratedOnAdd on the int key lets SQLite assign the id on insert. Every entity
            // below declares its Id the same way.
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

            b.Property<bool>("UseEastAsianNameOrder")
                .HasColumnType("INTEGER");

            b.HasKey("Id");

            b.HasIndex("TeamId");

            b.ToTable("Athletes");
        });

        // A lane row links to a required heat through SwimHeatId and, optionally, to an athlete
        // through AthleteId. Its long? time properties are stored in columns whose names add a
        // Ticks suffix. For example, property BackupATime lives in column BackupATimeTicks, so raw
        // SQL must use the column name.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
        {
            b.Property<int>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("INTEGER");

            b.Property<int?>("AthleteId")
                .HasColumnType("INTEGER");

            b.Property<int>("AthleteStatus")
                .HasColumnType("INTEGER");

            // HasColumnName gives the column a name that differs from the property. Renaming the
            // property alone keeps the column as it is; changing this string renames the column.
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

            // Each Discard flag is a separate NOT NULL bool, one per stored time (three backup and
            // three watch).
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

            // Current and Original columns sit side by side: OfficialFinishTime and
            // OriginalOfficialFinishTime, BackupATime and OriginalBackupATime, and so on. Each can
            // hold its own value independently.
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

            // Both places are nullable, so a lane can be stored with no place in the event or in
            // the heat.
            b.Property<int?>("PlaceInEvent")
                .HasColumnType("INTEGER");

            b.Property<int?>("PlaceInHeatNumber")
                .HasColumnType("INTEGER");

            // The SQLite provider stores decimal as TEXT. Comparisons done in SQL on this column
            // are therefore text comparisons, where "10" sorts before "9".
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

            // Single Id key; the two indexes that follow cover the AthleteId and SwimHeatId
            // foreign keys used by the relationship pass.
            b.HasKey("Id");

            b.HasIndex("AthleteId");

            b.HasIndex("SwimHeatId");

            b.ToTable("Lanes");
        });

        // Counter values stored as a separate table with no foreign key of its own. SwimHeat holds
        // PerformanceMetricsId under a unique index, so a metrics row belongs to at most one heat.
        // Deleting the metrics row cascades to that heat.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", b =>
        {
            b.Property<int>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("INTEGER");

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

            // Some counters are long, some int and the Uart ones byte, but all map to SQLite
            // INTEGER. The CLR type sets the range when a value is read back; a stored value above
            // 255 does not fit the two byte properties.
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

            b.Property<byte>("Uart0OutBufferQty")
                .HasColumnType("INTEGER");

            b.Property<byte>("Uart0OutFilling")
                .HasColumnType("INTEGER");

            b.HasKey("Id");

            b.ToTable("PerformanceMetrics");
        });

        // Record tags belong to a meet through the required SwimMeetId. The table name comes from
        // ToTable, so existing data stays readable only while that string is unchanged.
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

            b.ToTable("RecordTag");
        });

        // Record times belong to an event through the required SwimEventId. The nullable time is
        // stored in column TimeTicks, so a record can be kept without a time.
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

            b.Property<long?>("Time")
                .HasColumnType("INTEGER")
                .HasColumnName("TimeTicks");

            b.Property<bool>("UsedForScoreboard")
                .HasColumnType("INTEGER");

            b.HasKey("Id");

            b.HasIndex("SwimEventId");

            b.ToTable("RecordTimes");
        });

        // AthleteId and LaneId are both nullable, so a relay athlete row can exist without either.
        // The relationship pass cascades deletes from Lane and restricts them from Athlete.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
        {
            b.Property<int>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("INTEGER");

            b.Property<int?>("AthleteId")
                .HasColumnType("INTEGER");

            b.Property<int>("ExchangePosition")
                .HasColumnType("INTEGER");

            b.Property<int?>("LaneId")
                .HasColumnType("INTEGER");

            b.HasKey("Id");

            b.HasIndex("AthleteId");

            b.HasIndex("LaneId");

            b.ToTable("RelayAthletes");
        });

        // A session belongs to one meet and owns its events, start lists and, through a unique
        // index on the other side, one SessionSpecificSettings row. SerialCourseConfigIdsString
        // has the database default "0,0,0,0", four comma-separated values, with
        // ValueGeneratedOnAdd. A new session saved without that string reads the default back.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
        {
            b.Property<int>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("INTEGER");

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

            b.Property<int?>("SerialConfigId")
                .HasColumnType("INTEGER");

            b.Property<string>("SerialCourseConfigIdsString")
                .ValueGeneratedOnAdd()
                .HasColumnType("TEXT")
                .HasDefaultValue("0,0,0,0");

            b.Property<int>("SessionNumber")
                .HasColumnType("INTEGER");

            // Nullable DateTime stored as TEXT by the SQLite provider, as are the other DateTime
            // columns in this model.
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

        // Each split belongs to a lane and may point to an earlier split through PreviousSplitId.
        // Times use the same Ticks column naming as Lane, with Original columns for the backup,
        // pad and relay times.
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

            // The CLR type is int?, but IsRequired(true) makes the column NOT NULL, so a split
            // cannot be saved without a lane.
            b.Property<int?>("LaneId")
                .IsRequired(true)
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

            // Self-reference to another SplitTime. The relationship pass makes it Restrict, so a
            // split that another split names here cannot be deleted on its own.
            b.Property<int?>("PreviousSplitId")
                .HasColumnType("INTEGER");

            b.Property<long?>("RelayTime")
                .HasColumnType("INTEGER")
                .HasColumnName("RelayTimeTicks");

            // Non-nullable DateTime, so each split row stores a time it was added.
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

        // A start list holds EventNumber, EventTitle and HeatNumber as stored values, not foreign
        // keys, so it has no link to SwimEvents or SwimHeats. Only SessionId ties it to the rest
        // of the schema. RecordTime1 and RecordTime2 are plain long? columns without
        // HasColumnName.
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

        // Start list lanes hold names, team and Age as plain text. StartListId is nullable, so a
        // lane row can exist outside any list.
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

            b.Property<int?>("StartListId")
                .HasColumnType("INTEGER");

            b.Property<string>("Team")
                .HasColumnType("TEXT");

            b.HasKey("Id");

            b.HasIndex("StartListId");

            b.ToTable("StartListLanes");
        });

        // Each event belongs to a required session and can point to two other events. NextSegment
        // goes through NextSegmentEventId and PreviousSegment through PreviousNextSegmentEventId.
        // Both links are Restrict in the relationship pass, so an event still referenced by
        // another cannot be deleted on its own.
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

            // The column Up adds to SwimEvents: nullable TEXT kept beside the integer EventNumber.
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

            b.Property<int?>("LowerAge")
                .HasColumnType("INTEGER");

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

            // Foreign key column for the PreviousSegment navigation, as set in the relationship
            // pass; the column name differs from the navigation name.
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

            // Besides the key there are three indexes, one per foreign key column: both segment
            // links and SessionId.
            b.HasKey("Id");

            b.HasIndex("NextSegmentEventId");

            b.HasIndex("PreviousNextSegmentEventId");

            b.HasIndex("SessionId");

            b.ToTable("SwimEvents");
        });

        // A heat repeats many event fields, such as Distance, Stroke, Gender, ages and the custom
        // strings, as its own columns. Changing an event after its heats exist does not change
        // those copies. Heats require both a SwimEvent and a PerformanceMetrics row.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
        {
            b.Property<int>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("INTEGER");

            // Non-nullable long stored in a Ticks-suffixed column, unlike the nullable time values
            // on lanes and splits.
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

            // int? in the CLR type but IsRequired(true) makes the column NOT NULL, so each heat
            // must reference a metrics row.
            b.Property<int?>("PerformanceMetricsId")
                .IsRequired(true)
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

            // The unique index turns the metrics link into one-to-one: two heats cannot share one
            // PerformanceMetrics row.
            b.HasIndex("PerformanceMetricsId")
                .IsUnique();

            b.HasIndex("SwimEventId");

            b.ToTable("SwimHeats");
        });

        // The meet is the root of the cascade tree. It has no foreign keys, and Sessions, Teams
        // and RecordTags cascade from it, so deleting a meet removes everything under those
        // collections. The points settings are kept as text in IndividualPointsString and
        // RelayPointsString.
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

        // Teams belong to a required meet and own their athletes through cascade.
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

        // Matches the table created in Up: the same nine columns, the same key and the same index
        // on SessionSpecificSettingsId. SessionId has no relationship here, which matches the
        // unconstrained column in the table.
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

            b.Property<int>("SessionId")
                .HasColumnType("INTEGER");

            b.Property<int>("SessionSpecificSettingsId")
                .HasColumnType("INTEGER");

            b.HasKey("Id");

            b.HasIndex("SessionSpecificSettingsId");

            b.ToTable("PerCourseLaneMapping");
        });

        // Scoreboard mappings hang off SwimmingSettings through the required SwimmingSettingsId.
        // MappedModule is nullable, so a channel can be stored with no module.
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

        // Same shape as ScoreboardMapping but owned by a SessionSpecificSettings row, so each
        // session keeps its own list.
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

        // Per-session settings, limited to one row per session by the unique SessionId index
        // below. Most columns repeat SwimmingSettings fields, some under a Default-prefixed name
        // on that table. The Up columns appear here, with HasDefaultValue(true) kept only on
        // KeepTimesOnBoardForOffLanesAfterReset.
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

            // Carries HasDefaultValue(true), matching the default true that Up gives this column.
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

            // The property NearEndLaneMapping is stored in the column LaneMapping. Raw SQL and any
            // later rename must use LaneMapping.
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

            // Added by Up with default 0; the model records no HasDefaultValue for it.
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

            // ValueGeneratedOnAdd with a database default, so a row inserted without this string
            // gets the column default.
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

            // The column name puts the digit after Ticks, giving SplitDisplayTimeTicks1 for
            // SplitDisplayTime1; the same holds for the second display time.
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

            b.HasKey("Id");

            // The unique index allows at most one settings row per session, which backs the
            // one-to-one Settings navigation on Session.
            b.HasIndex("SessionId")
                .IsUnique();

            b.ToTable("SessionSpecificSettings");
        });

        // Global settings with no foreign key columns; only ScoreboardMappings hangs off this
        // table. Several properties carry database defaults recorded with HasDefaultValue,
        // including the two true-defaulted columns Up adds.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
        {
            b.Property<int>("Id")
                .ValueGeneratedOnAdd()
                .HasColumnType("INTEGER");

            b.Property<bool>("AllowPerLaneDistanceSetting")
                .HasColumnType("INTEGER");

            // HasDefaultValue(true) matches the default true that Up gives this column.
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

            // Database default 1 recorded in the model; BlueSquareOutputProtocol below carries the
            // same default.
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

            // The column name, DefaultDefaultScoreboardPhasingTimeTicks, differs from the property
            // name by more than the Ticks suffix. Raw SQL must use the column name exactly as
            // written.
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

            // The far-end harness end and pool columns carry the database defaults 2 and 1. Their
            // near-end twins below use 1 and 1.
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

            // Database default 0 recorded explicitly for this int column.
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

            // The timer start input end and pool default to 1. The speed light segment after them
            // is nullable with no default.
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

            // Both wireless values are byte properties on INTEGER columns, so values read back
            // must fit 0 to 255.
            b.Property<byte>("WirelessChannel")
                .HasColumnType("INTEGER");

            b.Property<byte>("WirelessPan")
                .HasColumnType("INTEGER");

            // The nullable column Up adds; it has no default here either.
            b.Property<int?>("WirelessPrimaryPool")
                .HasColumnType("INTEGER");

            b.HasKey("Id");

            b.ToTable("SwimmingSettings");
        });

        // Second pass: relationships. An athlete requires a team, and Cascade means deleting a
        // team deletes its athletes.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", "Team")
                .WithMany("Athletes")
                .HasForeignKey("TeamId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("Team");
        });

        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
        {
            // Optional link with Restrict. Deleting an athlete that a lane still references is
            // refused; clear AthleteId or delete those lanes first.
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                .WithMany()
                .HasForeignKey("AthleteId")
                .OnDelete(DeleteBehavior.Restrict);

            // Required link with Cascade, so deleting a heat deletes its lanes, and through Lane
            // their splits and relay athletes.
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "SwimHeat")
                .WithMany("Lanes")
                .HasForeignKey("SwimHeatId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("Athlete");

            b.Navigation("SwimHeat");
        });

        // Record tags cascade from their meet.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                .WithMany("RecordTags")
                .HasForeignKey("SwimMeetId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("SwimMeet");
        });

        // Record times cascade from their event, so deleting an event drops its records.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                .WithMany("RecordTimes")
                .HasForeignKey("SwimEventId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("SwimEvent");
        });

        // The athlete link is Restrict, like Lane's. The lane link cascades but is not required,
        // so a relay athlete with a null LaneId survives any lane delete.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RelayAthlete", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                .WithMany()
                .HasForeignKey("AthleteId")
                .OnDelete(DeleteBehavior.Restrict);

            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                .WithMany("RelayAthletes")
                .HasForeignKey("LaneId")
                .OnDelete(DeleteBehavior.Cascade);

            b.Navigation("Athlete");

            b.Navigation("Lane");
        });

        // Sessions cascade from their meet, and through Session to its events, start lists and
        // settings.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                .WithMany("Sessions")
                .HasForeignKey("SwimMeetId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("SwimMeet");
        });

        // Deleting a lane deletes its splits. The PreviousSplit link is Restrict, so deleting one
        // split alone is refused while another split names it.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", "Lane")
                .WithMany("SplitTimes")
                .HasForeignKey("LaneId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", "PreviousSplit")
                .WithMany()
                .HasForeignKey("PreviousSplitId")
                .OnDelete(DeleteBehavior.Restrict);

            b.Navigation("Lane");

            b.Navigation("PreviousSplit");
        });

        // No navigation on the StartList side (null name), but the foreign key is still required
        // and cascades from Session.StartLists.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", null)
                .WithMany("StartLists")
                .HasForeignKey("SessionId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();
        });

        // Optional link that still cascades: deleting a start list deletes its lanes, while lanes
        // with a null StartListId are unaffected.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartListLane", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", null)
                .WithMany("Lanes")
                .HasForeignKey("StartListId")
                .OnDelete(DeleteBehavior.Cascade);
        });

        // Both segment links are self-references with Restrict and are optional, since their
        // columns are nullable. The Session link is required with Cascade.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "NextSegment")
                .WithMany()
                .HasForeignKey("NextSegmentEventId")
                .OnDelete(DeleteBehavior.Restrict);

            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "PreviousSegment")
                .WithMany()
                .HasForeignKey("PreviousNextSegmentEventId")
                .OnDelete(DeleteBehavior.Restrict);

            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                .WithMany("Events")
                .HasForeignKey("SessionId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("NextSegment");

            b.Navigation("PreviousSegment");

            b.Navigation("Session");
        });

        // WithOne plus HasForeignKey on the SwimHeat type makes SwimHeat the dependent, so
        // deleting a PerformanceMetrics row deletes its heat and not the other way round. Heats
        // also cascade from their event.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", "PerformanceMetrics")
                .WithOne("SwimHeat")
                .HasForeignKey("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "PerformanceMetricsId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                .WithMany("Heats")
                .HasForeignKey("SwimEventId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("PerformanceMetrics");

            b.Navigation("SwimEvent");
        });

        // Teams cascade from their meet.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                .WithMany("Teams")
                .HasForeignKey("SwimMeetId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("SwimMeet");
        });

        // Matches the foreign key Up creates: required, Cascade, and exposed as the
        // PerCourseLaneMappings collection on SessionSpecificSettings.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.PerCourseLaneMapping", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", null)
                .WithMany("PerCourseLaneMappings")
                .HasForeignKey("SessionSpecificSettingsId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();
        });

        // Global scoreboard mappings cascade from SwimmingSettings.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", null)
                .WithMany("ScoreboardMappings")
                .HasForeignKey("SwimmingSettingsId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();
        });

        // Per-session scoreboard mappings cascade from SessionSpecificSettings, so deleting a
        // session also removes them through its settings row.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", null)
                .WithMany("ScoreboardMappings")
                .HasForeignKey("SessionSpecificSettingsId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();
        });

        // One-to-one with Session: SessionSpecificSettings holds SessionId and is deleted along
        // with its session.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
        {
            b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                .WithOne("Settings")
                .HasForeignKey("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", "SessionId")
                .OnDelete(DeleteBehavior.Cascade)
                .IsRequired();

            b.Navigation("Session");
        });

        // Third pass: principal-side navigations, which pair with the names given in WithMany and
        // WithOne above. For example, Lane.SplitTimes pairs with SplitTime.Lane.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
        {
            b.Navigation("RelayAthletes");

            b.Navigation("SplitTimes");
        });

        // Inverse of SwimHeat.PerformanceMetrics in the one-to-one link.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", b =>
        {
            b.Navigation("SwimHeat");
        });

        // Session exposes its events, its single settings row and its start lists.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
        {
            b.Navigation("Events");

            b.Navigation("Settings");

            b.Navigation("StartLists");
        });

        // The inverse of the StartListLane link, which has no navigation on the dependent side.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
        {
            b.Navigation("Lanes");
        });

        // Heats and record times of an event, both cascading from it.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
        {
            b.Navigation("Heats");

            b.Navigation("RecordTimes");
        });

        // Lanes of a heat, cascading from it.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
        {
            b.Navigation("Lanes");
        });

        // Meet collections that cascade from SwimMeet.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", b =>
        {
            b.Navigation("RecordTags");

            b.Navigation("Sessions");

            b.Navigation("Teams");
        });

        // Athletes of a team.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
        {
            b.Navigation("Athletes");
        });

        // PerCourseLaneMappings is the navigation for the table Up creates; ScoreboardMappings
        // holds the per-session scoreboard list.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
        {
            b.Navigation("PerCourseLaneMappings");

            b.Navigation("ScoreboardMappings");
        });

        // Global scoreboard mappings, the only collection on SwimmingSettings.
        modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
        {
            b.Navigation("ScoreboardMappings");
        });
    }
}
