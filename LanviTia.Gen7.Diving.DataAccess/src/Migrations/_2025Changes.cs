/*
 * Moves the SQLite diving database schema one step forward or back under EF Core migrations. Up
 * drops the settings version column and adds name casing, name format and two feature flags to
 * DivingSettings. It also adds event type and cut text to events, a voluntary flag to dives,
 * ordering and sub-event columns to divers and a school year to athletes, then creates SubEvents
 * under DivingEvents and links divers to it. Down undoes these steps in reverse dependency order
 * and re-adds the version column with one fixed value. BuildTargetModel describes the model as it
 * stands after Up.
 */
#nullable disable

using System;
using LanviTia.Gen7.Diving.Common;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Diving.DataAccess.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DivingContext))]
    [Migration("20250602181133_2025Changes")]
    public class _2025Changes : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The stored version text is discarded here. Down cannot recover it and re-creates the
            // column with a fixed value for row 1 only.
            migrationBuilder.DropColumn(
                name: "SettingsVersion",
                table: "DivingSettings");

            // SQLite has no boolean type, so bools are kept as INTEGER 0 or 1. A NOT NULL column
            // added to a table that already has rows needs a default, so every existing settings
            // row starts at 0 here.
            migrationBuilder.AddColumn<bool>(
                name: "AutoSendStartlist",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Existing rows start at false, but the UpdateData step further down sets row Id 1 to
            // true. Any other settings row stays false.
            migrationBuilder.AddColumn<bool>(
                name: "EnableAnimations",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Holds an int the model maps back to its own type. All existing rows get 0 here, and
            // only row Id 1 is moved to 1 by the later UpdateData.
            migrationBuilder.AddColumn<int>(
                name: "LeaderboardNameCasingIndiv",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Synchro variants are kept apart from the individual ones, so the two event kinds can
            // be formatted differently. Row 1 is later set to 1 here as well.
            migrationBuilder.AddColumn<int>(
                name: "LeaderboardNameCasingSynchro",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Row Id 1 is later given 3 for the individual leaderboard format, while the synchro
            // format below gets 1. Other rows keep 0.
            migrationBuilder.AddColumn<int>(
                name: "LeaderboardNameFormatIndiv",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Starts at 0 and is set to 1 for row Id 1 by the later UpdateData.
            migrationBuilder.AddColumn<int>(
                name: "LeaderboardNameFormatSynchro",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // The report columns follow the same defaults as the leaderboard columns. Every row
            // starts at 0, and row 1 gets 1 for casing.
            migrationBuilder.AddColumn<int>(
                name: "ReportNameCasingIndiv",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "ReportNameCasingSynchro",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Row Id 1 later receives 3 here, matching the leaderboard individual format.
            migrationBuilder.AddColumn<int>(
                name: "ReportNameFormatIndiv",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Row Id 1 later receives 1 here.
            migrationBuilder.AddColumn<int>(
                name: "ReportNameFormatSynchro",
                table: "DivingSettings",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Nullable with no default, so every existing event reads NULL here until something
            // writes it.
            migrationBuilder.AddColumn<string>(
                name: "CutDescriptionString",
                table: "DivingEvents",
                type: "TEXT",
                nullable: true);

            // All events that existed before this step get type 0, because SQLite needs a value
            // for the new NOT NULL column.
            migrationBuilder.AddColumn<int>(
                name: "EventType",
                table: "DivingEvents",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Every dive recorded before this step is treated as not voluntary (0).
            migrationBuilder.AddColumn<bool>(
                name: "IsVoluntary",
                table: "Dives",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Nullable, so existing divers get NULL. Nothing here copies the current Order value
            // into it.
            migrationBuilder.AddColumn<int>(
                name: "OriginalOrder",
                table: "Divers",
                type: "INTEGER",
                nullable: true);

            // Every existing diver gets 0 here. The index and the foreign key to SubEvents on this
            // column are added only at the end of Up, after the SubEvents table exists.
            migrationBuilder.AddColumn<int>(
                name: "SubEventKey",
                table: "Divers",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Nullable text, so athletes that already exist have no school year.
            migrationBuilder.AddColumn<string>(
                name: "SchoolYear",
                table: "Athletes",
                type: "TEXT",
                nullable: true);

            // Many of these columns share their names with columns on DivingEvents, and
            // DivingEventId ties each row to one event. The Autoincrement annotation makes SQLite
            // use INTEGER PRIMARY KEY AUTOINCREMENT, which stops ids of deleted rows from being
            // handed out again.
            migrationBuilder.CreateTable(
                name: "SubEvents",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CustomAgeGroupString = table.Column<string>(type: "TEXT", nullable: true),
                    CutDescriptionString = table.Column<string>(type: "TEXT", nullable: true),
                    DivingBoard = table.Column<int>(type: "INTEGER", nullable: false),
                    DivingEventId = table.Column<int>(type: "INTEGER", nullable: false),
                    EventGender = table.Column<int>(type: "INTEGER", nullable: false),
                    EventRound = table.Column<int>(type: "INTEGER", nullable: false),
                    EventType = table.Column<int>(type: "INTEGER", nullable: false),
                    IsSynchro = table.Column<bool>(type: "INTEGER", nullable: false),
                    LowerAge = table.Column<int>(type: "INTEGER", nullable: true),
                    NumberOfRounds = table.Column<int>(type: "INTEGER", nullable: false),
                    Order = table.Column<int>(type: "INTEGER", nullable: false),
                    Tag = table.Column<string>(type: "TEXT", nullable: true),
                    UpperAge = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SubEvents", x => x.Id);
                    // Cascade means that deleting a DivingEvent row also deletes its SubEvents
                    // rows, while the database enforces foreign keys.
                    table.ForeignKey(
                        name: "FK_SubEvents_DivingEvents_DivingEventId",
                        column: x => x.DivingEventId,
                        principalTable: "DivingEvents",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The columns and values arrays pair by position. For example, the fifth column,
            // LeaderboardNameFormatIndiv, gets the fifth value, 3, and EnableAnimations gets true.
            // These values match the HasData seed for row Id 1 in the target model, so the
            // database and the model agree on the seeded row.
            migrationBuilder.UpdateData(
                table: "DivingSettings",
                keyColumn: "Id",
                keyValue: 1,
                columns: new[] { "AutoSendStartlist", "EnableAnimations", "LeaderboardNameCasingIndiv", "LeaderboardNameCasingSynchro", "LeaderboardNameFormatIndiv", "LeaderboardNameFormatSynchro", "ReportNameCasingIndiv", "ReportNameCasingSynchro", "ReportNameFormatIndiv", "ReportNameFormatSynchro" },
                values: new object[] { false, true, 1, 1, 3, 1, 1, 1, 3, 1 });

            // Its name and column match the HasIndex on SubEventKey in the target model. It lets
            // lookups of divers by sub-event use the index instead of a full scan.
            migrationBuilder.CreateIndex(
                name: "IX_Divers_SubEventKey",
                table: "Divers",
                column: "SubEventKey");

            // Supports the cascade from DivingEvents and lookups of the sub-events that belong to
            // one event.
            migrationBuilder.CreateIndex(
                name: "IX_SubEvents_DivingEventId",
                table: "SubEvents",
                column: "DivingEventId");

            // NoAction means that deleting a SubEvent still referenced by a diver is not cascaded
            // to Divers. With foreign keys enforced, SQLite rejects that delete. SQLite cannot add
            // a foreign key through ALTER TABLE, so the EF Core SQLite provider rebuilds the
            // Divers table for this step.
            migrationBuilder.AddForeignKey(
                name: "FK_Divers_SubEvents_SubEventKey",
                table: "Divers",
                column: "SubEventKey",
                principalTable: "SubEvents",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first so that no Divers constraint still refers to SubEvents when that table
            // is dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_Divers_SubEvents_SubEventKey",
                table: "Divers");

            // Dropping the table also removes its own index on DivingEventId, which is why no
            // separate DropIndex is issued for that index.
            migrationBuilder.DropTable(
                name: "SubEvents");

            // Must come before SubEventKey is dropped further down, because SQLite refuses to drop
            // a column that an index still uses.
            migrationBuilder.DropIndex(
                name: "IX_Divers_SubEventKey",
                table: "Divers");

            // Each settings column dropped from here on loses the values saved since Up ran.
            // Running Up again brings back only the defaults and the row-1 values.
            migrationBuilder.DropColumn(
                name: "AutoSendStartlist",
                table: "DivingSettings");

            migrationBuilder.DropColumn(
                name: "EnableAnimations",
                table: "DivingSettings");

            // The casing and format columns for leaderboards and reports are removed one at a
            // time, in the same order they were added.
            migrationBuilder.DropColumn(
                name: "LeaderboardNameCasingIndiv",
                table: "DivingSettings");

            migrationBuilder.DropColumn(
                name: "LeaderboardNameCasingSynchro",
                table: "DivingSettings");

            migrationBuilder.DropColumn(
                name: "LeaderboardNameFormatIndiv",
                table: "DivingSettings");

            migrationBuilder.DropColumn(
                name: "LeaderboardNameFormatSynchro",
                table: "DivingSettings");

            migrationBuilder.DropColumn(
                name: "ReportNameCasingIndiv",
                table: "DivingSettings");

            migrationBuilder.DropColumn(
                name: "ReportNameCasingSynchro",
                table: "DivingSettings");

            migrationBuilder.DropColumn(
                name: "ReportNameFormatIndiv",
                table: "DivingSettings");

            migrationBuilder.DropColumn(
                name: "ReportNameFormatSynchro",
                table: "DivingSettings");

            // Cut descriptions stored on events are lost with this column. The copy on SubEvents
            // is already gone with its table.
            migrationBuilder.DropColumn(
                name: "CutDescriptionString",
                table: "DivingEvents");

            // Event type values are lost. Running Up again resets every event to 0.
            migrationBuilder.DropColumn(
                name: "EventType",
                table: "DivingEvents");

            // Voluntary flags on dives are lost with this column.
            migrationBuilder.DropColumn(
                name: "IsVoluntary",
                table: "Dives");

            // Any saved original orders are lost. Running Up again brings the column back as NULL.
            migrationBuilder.DropColumn(
                name: "OriginalOrder",
                table: "Divers");

            // This drop works only because the foreign key and the index on this column were
            // removed earlier in Down.
            migrationBuilder.DropColumn(
                name: "SubEventKey",
                table: "Divers");

            migrationBuilder.DropColumn(
                name: "SchoolYear",
                table: "Athletes");

            // Re-added as nullable text, so every settings row reads NULL until the update below.
            migrationBuilder.AddColumn<string>(
                name: "SettingsVersion",
                table: "DivingSettings",
                type: "TEXT",
                nullable: true);

            // Only row Id 1 is filled in. The value is JSON whose field names match the public
            // properties of System.Version, so any other settings row keeps NULL.
            migrationBuilder.UpdateData(
                table: "DivingSettings",
                keyColumn: "Id",
                keyValue: 1,
                column: "SettingsVersion",
                value: "{\"Major\":1,\"Minor\":3,\"Build\":6,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core version that produced this model description.
            modelBuilder.HasAnnotation("ProductVersion", "9.0.4");

            // Entities are named by string rather than by typeof, so this model description does
            // not depend on the current shape of the CLR classes.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // ValueGeneratedOnAdd lets the database assign the key on insert. Code should
                    // leave Id at 0 for new rows.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AthleteStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BirthYear")
                        .HasColumnType("INTEGER");

                    // IsRequired makes the column NOT NULL, so an athlete cannot be saved without
                    // a family name, and the same holds for GivenName below.
                    b.Property<string>("FamilyName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("Gender")
                        .HasColumnType("INTEGER");

                    b.Property<string>("GivenName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Matches the nullable TEXT column added in Up.
                    b.Property<string>("SchoolYear")
                        .HasColumnType("TEXT");

                    b.Property<int>("TeamId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("WorldAquaticsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Indexes the foreign key used by the Team relationship defined further down.
                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // The SQLite provider stores decimal as TEXT, which keeps exact digits, unlike
                    // REAL. The other decimal columns in this model follow the same rule.
                    b.Property<decimal>("DegreeOfDifficulty")
                        .HasColumnType("TEXT");

                    b.Property<string>("DiveNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("DiveNumberB")
                        .HasColumnType("TEXT");

                    b.Property<int>("DiveStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DiverId")
                        .HasColumnType("INTEGER");

                    // Matches the IsVoluntary column added to Dives in Up.
                    b.Property<bool>("IsVoluntary")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("PanelAverageAward")
                        .HasColumnType("TEXT");

                    b.Property<int?>("RankAfterRound")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("Score")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("SubTotal")
                        .HasColumnType("TEXT");

                    // TimeSpan has no native SQLite type, so it is stored as TEXT.
                    b.Property<TimeSpan>("TimeToComplete")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("TotalAfterRound")
                        .HasColumnType("TEXT");

                    b.Property<int>("TowerLevel")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Supports the required relationship to Diver and the cascade from a deleted
                    // diver to its dives.
                    b.HasIndex("DiverId");

                    b.ToTable("Dives");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AthleteId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("AthleteStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("CutAfterRound")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DivingEventId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsCut")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MeetManagementId")
                        .HasColumnType("TEXT");

                    // Order and OriginalOrder are both nullable, so a diver can exist before any
                    // order is assigned.
                    b.Property<int?>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OriginalOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RecvdOrder")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("StartingScore")
                        .HasColumnType("TEXT");

                    // SubEventId is a plain int column. The SubEvent relationship further down
                    // uses SubEventKey, not this column.
                    b.Property<int>("SubEventId")
                        .HasColumnType("INTEGER");

                    // Foreign key to SubEvents. It matches the column, index and constraint added
                    // in Up.
                    b.Property<int>("SubEventKey")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SynchroAthleteId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("TimeEntered")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("TotalScore")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("DivingEventId");

                    // Matches the IX_Divers_SubEventKey index created in Up.
                    b.HasIndex("SubEventKey");

                    // SynchroAthleteId is nullable, so only divers with a second athlete have a
                    // value here.
                    b.HasIndex("SynchroAthleteId");

                    b.ToTable("Divers");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AsstRefereeId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CustomAgeGroupString")
                        .HasColumnType("TEXT");

                    // CutDescriptionString and EventType on events match the columns added in Up.
                    b.Property<string>("CutDescriptionString")
                        .HasColumnType("TEXT");

                    b.Property<int>("DiverOrder")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DiverOrderSet")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DivingBoard")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DivingEventStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DivingMeetId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventGender")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("EventNumber")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventRound")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventType")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FromMeetManagement")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JudgePatternId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LowerAge")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NumberOfRounds")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PanelARoundsString")
                        .HasColumnType("TEXT");

                    b.Property<string>("PanelBRoundsString")
                        .HasColumnType("TEXT");

                    b.Property<int>("RefereeId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("StartTime")
                        .HasColumnType("TEXT");

                    b.Property<string>("Tag")
                        .HasColumnType("TEXT");

                    b.Property<int?>("UpperAge")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseHighSchoolDDs")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AsstRefereeId");

                    b.HasIndex("DivingMeetId");

                    // The unique index allows at most one event per JudgePattern, which fits the
                    // one-to-one relationship configured further down.
                    b.HasIndex("JudgePatternId")
                        .IsUnique();

                    b.HasIndex("RefereeId");

                    b.ToTable("DivingEvents");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingMeet", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("EndDate")
                        .HasColumnType("TEXT");

                    b.Property<string>("Host")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsArchived")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Location")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("StartDate")
                        .HasColumnType("TEXT");

                    // Title is the only required text on a meet. Host, Location and EndDate may be
                    // NULL.
                    b.Property<string>("Title")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("DivingMeets");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Nullable, so a judge need not belong to an event. This matches the optional
                    // PanelJudges relationship further down.
                    b.Property<int?>("DivingEventId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FamilyName")
                        .HasColumnType("TEXT");

                    b.Property<string>("GivenName")
                        .HasColumnType("TEXT");

                    b.Property<int>("Number")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Panel")
                        .HasColumnType("TEXT");

                    b.Property<string>("Team")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("DivingEventId");

                    b.ToTable("Judges");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("JudgePatternId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JudgeType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Number")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Supports the JudgeTypes collection on JudgePattern and the cascade from a
                    // deleted pattern.
                    b.HasIndex("JudgePatternId");

                    b.ToTable("JudgeNumberAndTypes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgePattern", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NumberOfJudges")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NumberOfScoresCastOut")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("JudgePatterns");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Award and OriginalAward are both nullable decimals, so an award slot can
                    // exist before a score is entered.
                    b.Property<decimal?>("Award")
                        .HasColumnType("TEXT");

                    b.Property<int>("CastOutStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DiveId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsUsed")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JudgeNumber")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JudgeType")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("OriginalAward")
                        .HasColumnType("TEXT");

                    b.Property<bool>("TakeAverage")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("DiveId");

                    b.ToTable("JudgesAwards");
                });

            // Must match the SubEvents table created in Up column for column, or the next
            // generated migration would try to alter it.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.SubEvent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("CustomAgeGroupString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CutDescriptionString")
                        .HasColumnType("TEXT");

                    b.Property<int>("DivingBoard")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DivingEventId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventGender")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventRound")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventType")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LowerAge")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NumberOfRounds")
                        .HasColumnType("INTEGER");

                    // Order is NOT NULL here, unlike Diver.Order, so every sub-event row must
                    // carry a position.
                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Tag")
                        .HasColumnType("TEXT");

                    b.Property<int?>("UpperAge")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("DivingEventId");

                    b.ToTable("SubEvents");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Abbreviation")
                        .HasColumnType("TEXT");

                    b.Property<int>("DivingMeetId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("DivingMeetId");

                    b.ToTable("Teams");
                });

            // DivingSettings holds one seeded row, configured by HasData below, and owns the
            // ScoreboardMappings collection.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.DivingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("AccentName")
                        .HasColumnType("TEXT");

                    b.Property<bool>("AutoSendStartlist")
                        .HasColumnType("INTEGER");

                    b.Property<string>("BackupLocation")
                        .HasColumnType("TEXT");

                    b.Property<int>("CurrentSystemIdNumber")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableAnimations")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableAsstReferee")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableAutomaticBackup")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableJudgesHardware")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableMultiSystem")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableReferee")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("InHoldMode")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LeaderboardCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardNameCasingIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardNameCasingSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardNameFormatIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardNameFormatSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardScrollTime")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OvertakeBPlace")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OvertakeCPlace")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PaperSize")
                        .HasColumnType("INTEGER");

                    // A bool kept on the settings row, defaulting to false in the seed.
                    b.Property<bool>("PreEfCoreDataMigrated")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PrintSponsorMessage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReportNameCasingIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReportNameCasingSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReportNameFormatIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReportNameFormatSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardIntensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardNameCasingIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardNameCasingSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardNameFormatIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardNameFormatSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScreenNameCasingIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScreenNameCasingSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScreenNameFormatIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScreenNameFormatSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ScrollLeaderboard")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SelectedPrinter")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShowDiveDdOnTerminals")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowDiverAffiliationOnTerminals")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowDiverNameOnTerminals")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowJudgesAwardsOnTerminals")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SystemCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ThemeName")
                        .HasColumnType("TEXT");

                    b.Property<bool>("UseHighSchoolDDsByDefault")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("DivingSettings");

                    // Seed data for row Id 1. If any value here changes, EF Core emits an
                    // UpdateData for the changed columns in the next migration, as this migration
                    // does for its new columns.
                    b.HasData(
                        new
                        {
                            Id = 1,
                            AutoSendStartlist = false,
                            CurrentSystemIdNumber = 1,
                            EnableAnimations = true,
                            EnableAsstReferee = false,
                            EnableAutomaticBackup = false,
                            EnableJudgesHardware = true,
                            EnableMultiSystem = false,
                            EnableReferee = false,
                            InHoldMode = false,
                            LeaderboardNameCasingIndiv = 1,
                            LeaderboardNameCasingSynchro = 1,
                            LeaderboardNameFormatIndiv = 3,
                            LeaderboardNameFormatSynchro = 1,
                            LeaderboardScrollTime = 7,
                            OvertakeBPlace = 2,
                            OvertakeCPlace = 3,
                            PaperSize = 0,
                            PreEfCoreDataMigrated = false,
                            PrintSponsorMessage = false,
                            ReportNameCasingIndiv = 1,
                            ReportNameCasingSynchro = 1,
                            ReportNameFormatIndiv = 3,
                            ReportNameFormatSynchro = 1,
                            ScoreboardIntensity = 7,
                            ScoreboardNameCasingIndiv = 1,
                            ScoreboardNameCasingSynchro = 1,
                            ScoreboardNameFormatIndiv = 3,
                            ScoreboardNameFormatSynchro = 1,
                            ScreenNameCasingIndiv = 1,
                            ScreenNameCasingSynchro = 1,
                            ScreenNameFormatIndiv = 3,
                            ScreenNameFormatSynchro = 1,
                            ScrollLeaderboard = true,
                            SelectedPrinter = "default",
                            ShowDiveDdOnTerminals = true,
                            ShowDiverAffiliationOnTerminals = true,
                            ShowDiverNameOnTerminals = true,
                            ShowJudgesAwardsOnTerminals = true,
                            SystemCount = 1,
                            UseHighSchoolDDsByDefault = false
                        });
                });

            // The foreign key column to DivingSettings is named SwimmingSettingsId, and the
            // relationship further down refers to it by that name.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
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

                    b.ToTable("ScoreboardMapping");
                });

            // Relationships are declared in a second pass, after all entities and their columns
            // are known.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // Cascade removes a team's athletes along with the team.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Team", "Team")
                        .WithMany("AthletesDb")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Team");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    // Deleting a meet cascades down the chain. Meet goes to events, events to
                    // divers, divers to dives, and dives to judges' awards.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Diver", "Diver")
                        .WithMany("DivesDb")
                        .HasForeignKey("DiverId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Diver");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    // WithMany() with no collection name means an athlete has no navigation back
                    // to its Diver rows. Deleting an athlete still cascades to them.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("DiversDb")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // No IsRequired or OnDelete is given here. The database-side rule is the
                    // NoAction constraint added in Up.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.SubEvent", "SubEvent")
                        .WithMany()
                        .HasForeignKey("SubEventKey");

                    // Optional because SynchroAthleteId is nullable. Divers in individual events
                    // leave it NULL.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "SynchroAthlete")
                        .WithMany()
                        .HasForeignKey("SynchroAthleteId");

                    b.Navigation("Athlete");

                    b.Navigation("DivingEvent");

                    b.Navigation("SubEvent");

                    b.Navigation("SynchroAthlete");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    // Referee and assistant referee are two separate keys into Judges, each with
                    // its own index, and neither has a collection on the Judge side.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "AsstReferee")
                        .WithMany()
                        .HasForeignKey("AsstRefereeId")
                        .OnDelete(DeleteBehavior.SetNull)
                        .IsRequired();

                    // Cascade ties an event's lifetime to its meet, and from there to divers,
                    // dives and awards.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("EventsDb")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // One-to-one, with the foreign key held on DivingEvent. Together with the
                    // unique index, this lets each pattern serve one event.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithOne()
                        .HasForeignKey("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Same shape as the assistant referee relationship, but through RefereeId.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "Referee")
                        .WithMany()
                        .HasForeignKey("RefereeId")
                        .OnDelete(DeleteBehavior.SetNull)
                        .IsRequired();

                    b.Navigation("AsstReferee");

                    b.Navigation("DivingMeet");

                    b.Navigation("JudgePattern");

                    b.Navigation("Referee");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    // A null navigation name means Judge has no property pointing back to its
                    // event. The event reaches its judges through PanelJudges.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", null)
                        .WithMany("PanelJudges")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    // Deleting a pattern cascades to its judge number and type rows.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithMany("JudgeTypes")
                        .HasForeignKey("JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("JudgePattern");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    // A dive owns its awards through AwardsDb. Deleting the dive deletes them.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Dive", "Dive")
                        .WithMany("AwardsDb")
                        .HasForeignKey("DiveId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Dive");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.SubEvent", b =>
                {
                    // Matches the cascade foreign key created with the SubEvents table in Up.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("SubEvents")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DivingEvent");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    // Deleting a meet deletes its teams, and through them their athletes.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("Teams")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DivingMeet");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    // No navigation on the mapping side. The settings row reaches its mappings
                    // only through ScoreboardMappings.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Settings.DivingSettings", null)
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The final pass names the collection side of each relationship declared above.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    b.Navigation("AwardsDb");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    b.Navigation("DivesDb");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    b.Navigation("DiversDb");

                    b.Navigation("PanelJudges");

                    // Collection side of the SubEvent to DivingEvent relationship. It is new in
                    // this model, along with the SubEvents table.
                    b.Navigation("SubEvents");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingMeet", b =>
                {
                    b.Navigation("EventsDb");

                    b.Navigation("Teams");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgePattern", b =>
                {
                    b.Navigation("JudgeTypes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    // Collection side of the Athlete to Team relationship, whose cascade is
                    // configured above.
                    b.Navigation("AthletesDb");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.DivingSettings", b =>
                {
                    // Collection side of the ScoreboardMapping relationship keyed by
                    // SwimmingSettingsId.
                    b.Navigation("ScoreboardMappings");
                });
#pragma warning restore 612, 618
        }
    }
}
