/*
 * Builds the first database schema for the diving data through EF Core migrations. The attributes
 * bind this migration to DivingContext and give it the id that migrations are ordered by. Up
 * creates twelve tables in an order where a key's principal table exists before the key is
 * declared inline. It then seeds one settings row and indexes the key columns. Two keys come last,
 * Divers to DivingEvents and Judges to DivingEvents, because DivingEvents is created after both of
 * those tables and itself points back at Judges.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using LanviTia.Gen7.Diving.DataAccess;

namespace LanviTia.Gen7.Diving.DataAccess.Migrations
{
    [DbContext(typeof(DivingContext))]
    [Migration("20180724145150_InitialMigration")]
    public partial class InitialMigration : Migration
    {
        /// <summary>
        /// Runs when EF Core applies this migration to a database that does not yet have it. The
        /// steps run in sequence, so moving a CreateTable above the table it points to would
        /// declare a key before its target exists. The steps that follow all the CreateTable calls
        /// depend on every table being present.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The data columns of each table are those of this migration's target model
            // (BuildTargetModel, in 023), on which every later migration builds.
            // Every key uses the SQLite AUTOINCREMENT annotation, so an Id from a deleted row is
            // not handed out again. Deleting a meet cascades through Teams to Athletes, Divers,
            // Dives and JudgesAwards, and through DivingEvents as well.
            migrationBuilder.CreateTable(
                name: "DivingMeets",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EndDate = table.Column<DateTime>(nullable: true),
                    Host = table.Column<string>(nullable: true),
                    IsArchived = table.Column<bool>(nullable: false),
                    Location = table.Column<string>(nullable: true),
                    StartDate = table.Column<DateTime>(nullable: true),
                    Title = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // Title is the only NOT NULL text column in this table, so a meet cannot be
                    // stored without a title, while Host, Location and both dates may stay null.
                    table.PrimaryKey("PK_DivingMeets", x => x.Id);
                });

            // Settings are kept as a single wide row of scalar columns. Every int and bool column
            // here except LeaderboardCount is NOT NULL, so the seed row below must supply a value
            // for each of them.
            migrationBuilder.CreateTable(
                name: "DivingSettings",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AccentName = table.Column<string>(nullable: true),
                    CurrentSystemIdNumber = table.Column<int>(nullable: false),
                    EnableAsstReferee = table.Column<bool>(nullable: false),
                    EnableJudgesHardware = table.Column<bool>(nullable: false),
                    EnableMultiSystem = table.Column<bool>(nullable: false),
                    EnableReferee = table.Column<bool>(nullable: false),
                    InHoldMode = table.Column<bool>(nullable: false),
                    LeaderboardCount = table.Column<int>(nullable: true),
                    LeaderboardScrollTime = table.Column<int>(nullable: false),
                    OvertakeBPlace = table.Column<int>(nullable: false),
                    OvertakeCPlace = table.Column<int>(nullable: false),
                    PaperSize = table.Column<int>(nullable: false),
                    PrintSponsorMessage = table.Column<bool>(nullable: false),
                    ScoreboardNameCasingIndiv = table.Column<int>(nullable: false),
                    ScoreboardNameCasingSynchro = table.Column<int>(nullable: false),
                    ScoreboardNameFormatIndiv = table.Column<int>(nullable: false),
                    ScoreboardNameFormatSynchro = table.Column<int>(nullable: false),
                    ScreenNameCasingIndiv = table.Column<int>(nullable: false),
                    ScreenNameCasingSynchro = table.Column<int>(nullable: false),
                    ScreenNameFormatIndiv = table.Column<int>(nullable: false),
                    ScreenNameFormatSynchro = table.Column<int>(nullable: false),
                    ScrollLeaderboard = table.Column<bool>(nullable: false),
                    SelectedPrinter = table.Column<string>(nullable: true),
                    SettingsVersion = table.Column<string>(nullable: true),
                    ShowDiveDdOnTerminals = table.Column<bool>(nullable: false),
                    ShowDiverAffiliationOnTerminals = table.Column<bool>(nullable: false),
                    ShowDiverNameOnTerminals = table.Column<bool>(nullable: false),
                    ShowJudgesAwardsOnTerminals = table.Column<bool>(nullable: false),
                    SystemCount = table.Column<int>(nullable: false),
                    ThemeName = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DivingSettings", x => x.Id);
                });

            // A pattern's per-judge entries live in JudgeNumberAndTypes, which points back to this
            // table. Nothing in the schema ties how many of those rows exist to NumberOfJudges or
            // NumberOfScoresCastOut.
            migrationBuilder.CreateTable(
                name: "JudgePatterns",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    IsSynchro = table.Column<bool>(nullable: false),
                    NumberOfJudges = table.Column<int>(nullable: false),
                    NumberOfScoresCastOut = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_JudgePatterns", x => x.Id);
                });

            // Teams must come after DivingMeets because each team row needs a DivingMeetId that
            // refers to an existing meet. The column is NOT NULL, so a team cannot exist without a
            // meet.
            migrationBuilder.CreateTable(
                name: "Teams",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DivingMeetId = table.Column<int>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    Abbreviation = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Teams", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Teams_DivingMeets_DivingMeetId",
                        column: x => x.DivingMeetId,
                        principalTable: "DivingMeets",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The column SwimmingSettingsId holds the id of a DivingSettings row. Its index below
            // is not unique, so one settings row can own any number of channel mappings.
            // MappedModule may be null on a mapping.
            migrationBuilder.CreateTable(
                name: "ScoreboardMapping",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SwimmingSettingsId = table.Column<int>(nullable: false),
                    ChannelNumber = table.Column<int>(nullable: false),
                    IsDynamicModule = table.Column<bool>(nullable: false),
                    MappedModule = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ScoreboardMapping", x => x.Id);
                    // Deleting a settings row also deletes all of its scoreboard mappings.
                    table.ForeignKey(
                        name: "FK_ScoreboardMapping_DivingSettings_SwimmingSettingsId",
                        column: x => x.SwimmingSettingsId,
                        principalTable: "DivingSettings",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row pairs a Number with a JudgeType for one judge pattern. Nothing here makes
            // Number unique within a pattern.
            migrationBuilder.CreateTable(
                name: "JudgeNumberAndTypes",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    JudgePatternId = table.Column<int>(nullable: false),
                    JudgeType = table.Column<int>(nullable: false),
                    Number = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_JudgeNumberAndTypes", x => x.Id);
                    // Deleting a judge pattern removes its JudgeNumberAndTypes rows together with
                    // it.
                    table.ForeignKey(
                        name: "FK_JudgeNumberAndTypes_JudgePatterns_JudgePatternId",
                        column: x => x.JudgePatternId,
                        principalTable: "JudgePatterns",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both name columns and TeamId are NOT NULL, so an athlete row needs a given name, a
            // family name and an existing team.
            migrationBuilder.CreateTable(
                name: "Athletes",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TeamId = table.Column<int>(nullable: false),
                    AthleteStatus = table.Column<int>(nullable: false),
                    FamilyName = table.Column<string>(nullable: false),
                    Gender = table.Column<int>(nullable: false),
                    GivenName = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Athletes", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Athletes_Teams_TeamId",
                        column: x => x.TeamId,
                        principalTable: "Teams",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row links an athlete to a diving event. SynchroAthleteId is nullable and is
            // left null when no second athlete is named. DivingEventId is a plain column at this
            // point, because DivingEvents does not exist yet; its key is added at the end of Up.
            migrationBuilder.CreateTable(
                name: "Divers",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AthleteId = table.Column<int>(nullable: false),
                    DivingEventId = table.Column<int>(nullable: false),
                    SynchroAthleteId = table.Column<int>(nullable: true),
                    AthleteStatus = table.Column<int>(nullable: false),
                    CutAfterRound = table.Column<int>(nullable: true),
                    IsCut = table.Column<bool>(nullable: false),
                    MeetManagementId = table.Column<string>(nullable: true),
                    Order = table.Column<int>(nullable: true),
                    RecvdOrder = table.Column<int>(nullable: false),
                    StartingScore = table.Column<decimal>(nullable: true),
                    SubEventId = table.Column<int>(nullable: false),
                    TimeEntered = table.Column<DateTime>(nullable: false),
                    TotalScore = table.Column<decimal>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Divers", x => x.Id);
                    // Deleting an athlete deletes every Divers row whose AthleteId names them. The
                    // cascade then continues into those rows' Dives and JudgesAwards.
                    table.ForeignKey(
                        name: "FK_Divers_Athletes_AthleteId",
                        column: x => x.AthleteId,
                        principalTable: "Athletes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict means an athlete cannot be deleted while any Divers row names them
                    // in SynchroAthleteId. Such a row must be deleted, or its SynchroAthleteId
                    // changed, before the athlete goes.
                    table.ForeignKey(
                        name: "FK_Divers_Athletes_SynchroAthleteId",
                        column: x => x.SynchroAthleteId,
                        principalTable: "Athletes",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // DegreeOfDifficulty and TimeToComplete are NOT NULL, while Score and SubTotal are
            // nullable. A dive row can therefore be stored before any score values are set.
            migrationBuilder.CreateTable(
                name: "Dives",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DiverId = table.Column<int>(nullable: false),
                    DiveNumber = table.Column<string>(nullable: true),
                    DegreeOfDifficulty = table.Column<decimal>(nullable: false),
                    DiveNumberB = table.Column<string>(nullable: true),
                    DiveStatus = table.Column<int>(nullable: false),
                    Order = table.Column<int>(nullable: false),
                    Score = table.Column<decimal>(nullable: true),
                    SubTotal = table.Column<decimal>(nullable: true),
                    TimeToComplete = table.Column<TimeSpan>(nullable: false),
                    TowerLevel = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Dives", x => x.Id);
                    // Deleting a Divers row deletes its dives, and through the next table their
                    // judges' awards.
                    table.ForeignKey(
                        name: "FK_Dives_Divers_DiverId",
                        column: x => x.DiverId,
                        principalTable: "Divers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // JudgeNumber and JudgeType are stored as plain ints, with no key to Judges. Deleting
            // or renumbering a judge therefore leaves existing awards unchanged. Award and
            // OriginalAward are separate nullable decimals, so each can be null on its own.
            migrationBuilder.CreateTable(
                name: "JudgesAwards",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DiveId = table.Column<int>(nullable: false),
                    Award = table.Column<decimal>(nullable: true),
                    JudgeNumber = table.Column<int>(nullable: false),
                    JudgeType = table.Column<int>(nullable: false),
                    OriginalAward = table.Column<decimal>(nullable: true),
                    CastOutStatus = table.Column<int>(nullable: false),
                    IsUsed = table.Column<bool>(nullable: false),
                    TakeAverage = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_JudgesAwards", x => x.Id);
                    // Deleting a dive removes all of its awards.
                    table.ForeignKey(
                        name: "FK_JudgesAwards_Dives_DiveId",
                        column: x => x.DiveId,
                        principalTable: "Dives",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Judges is created before DivingEvents because DivingEvents points at Judges for its
            // referee columns. The DivingEventId column here can only get its key once
            // DivingEvents exists, which happens at the end of Up. The column is nullable, so a
            // judge may be stored without an event.
            migrationBuilder.CreateTable(
                name: "Judges",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DivingEventId = table.Column<int>(nullable: true),
                    FamilyName = table.Column<string>(nullable: true),
                    GivenName = table.Column<string>(nullable: true),
                    Number = table.Column<int>(nullable: false),
                    Panel = table.Column<string>(nullable: true),
                    Team = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Judges", x => x.Id);
                });

            // DivingEvents has four outgoing keys. Two of them point at Judges, one at DivingMeets
            // and one at JudgePatterns, and each has its own delete rule below.
            migrationBuilder.CreateTable(
                name: "DivingEvents",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DivingMeetId = table.Column<int>(nullable: false),
                    DivingBoard = table.Column<int>(nullable: false),
                    IsSynchro = table.Column<bool>(nullable: false),
                    JudgePatternId = table.Column<int>(nullable: true),
                    RefereeId = table.Column<int>(nullable: true),
                    StartTime = table.Column<DateTime>(nullable: true),
                    AsstRefereeId = table.Column<int>(nullable: true),
                    CustomAgeGroupString = table.Column<string>(nullable: true),
                    DiverOrder = table.Column<int>(nullable: false),
                    DiverOrderSet = table.Column<bool>(nullable: false),
                    DivingEventStatus = table.Column<int>(nullable: false),
                    EventGender = table.Column<int>(nullable: false),
                    EventNumber = table.Column<int>(nullable: true),
                    EventRound = table.Column<int>(nullable: false),
                    FromMeetManagement = table.Column<bool>(nullable: false),
                    LowerAge = table.Column<int>(nullable: true),
                    NumberOfRounds = table.Column<int>(nullable: false),
                    Tag = table.Column<string>(nullable: true),
                    UpperAge = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DivingEvents", x => x.Id);
                    // SetNull means deleting a judge who is an event's assistant referee clears
                    // AsstRefereeId and keeps the event.
                    table.ForeignKey(
                        name: "FK_DivingEvents_Judges_AsstRefereeId",
                        column: x => x.AsstRefereeId,
                        principalTable: "Judges",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    table.ForeignKey(
                        name: "FK_DivingEvents_DivingMeets_DivingMeetId",
                        column: x => x.DivingMeetId,
                        principalTable: "DivingMeets",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a judge pattern deletes the event that uses it. For example,
                    // deleting pattern 4 used by event 9 removes event 9. That in turn removes
                    // event 9's Divers rows, their Dives and JudgesAwards, and the Judges rows
                    // whose DivingEventId is 9, through the two keys added at the end of Up.
                    table.ForeignKey(
                        name: "FK_DivingEvents_JudgePatterns_JudgePatternId",
                        column: x => x.JudgePatternId,
                        principalTable: "JudgePatterns",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // As with the assistant referee, deleting a judge sets RefereeId to NULL on
                    // any event that named them. For example, deleting judge 5, referee of event
                    // 2, leaves event 2 with no referee.
                    table.ForeignKey(
                        name: "FK_DivingEvents_Judges_RefereeId",
                        column: x => x.RefereeId,
                        principalTable: "Judges",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // The values are matched to the column names by position, so adding or reordering a
            // column needs the same change in both arrays. Id 1 is given explicitly, and with
            // AUTOINCREMENT the next settings row inserted gets Id 2. SettingsVersion is stored as
            // a JSON object of version parts. AccentName, LeaderboardCount and ThemeName are
            // seeded as null.
            migrationBuilder.InsertData(
                table: "DivingSettings",
                columns: new[] { "Id", "AccentName", "CurrentSystemIdNumber", "EnableAsstReferee", "EnableJudgesHardware", "EnableMultiSystem", "EnableReferee", "InHoldMode", "LeaderboardCount", "LeaderboardScrollTime", "OvertakeBPlace", "OvertakeCPlace", "PaperSize", "PrintSponsorMessage", "ScoreboardNameCasingIndiv", "ScoreboardNameCasingSynchro", "ScoreboardNameFormatIndiv", "ScoreboardNameFormatSynchro", "ScreenNameCasingIndiv", "ScreenNameCasingSynchro", "ScreenNameFormatIndiv", "ScreenNameFormatSynchro", "ScrollLeaderboard", "SelectedPrinter", "SettingsVersion", "ShowDiveDdOnTerminals", "ShowDiverAffiliationOnTerminals", "ShowDiverNameOnTerminals", "ShowJudgesAwardsOnTerminals", "SystemCount", "ThemeName" },
                values: new object[] { 1, null, 1, false, true, false, false, false, null, 7, 2, 3, 0, false, 1, 1, 3, 1, 1, 1, 3, 1, true, "default", "{\"Major\":1,\"Minor\":2,\"Build\":0,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}", true, true, true, true, 1, null });

            // SQLite does not index the child side of a foreign key on its own. These indexes let
            // lookups by key column, and the cascade and set-null checks run on each parent
            // delete, find child rows without scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_Athletes_TeamId",
                table: "Athletes",
                column: "TeamId");

            migrationBuilder.CreateIndex(
                name: "IX_Divers_AthleteId",
                table: "Divers",
                column: "AthleteId");

            migrationBuilder.CreateIndex(
                name: "IX_Divers_DivingEventId",
                table: "Divers",
                column: "DivingEventId");

            migrationBuilder.CreateIndex(
                name: "IX_Divers_SynchroAthleteId",
                table: "Divers",
                column: "SynchroAthleteId");

            migrationBuilder.CreateIndex(
                name: "IX_Dives_DiverId",
                table: "Dives",
                column: "DiverId");

            migrationBuilder.CreateIndex(
                name: "IX_DivingEvents_AsstRefereeId",
                table: "DivingEvents",
                column: "AsstRefereeId");

            migrationBuilder.CreateIndex(
                name: "IX_DivingEvents_DivingMeetId",
                table: "DivingEvents",
                column: "DivingMeetId");

            // The unique index allows at most one event per judge pattern, so patterns cannot be
            // shared between events. SQLite treats NULLs as distinct in a unique index, so any
            // number of events may have no pattern.
            migrationBuilder.CreateIndex(
                name: "IX_DivingEvents_JudgePatternId",
                table: "DivingEvents",
                column: "JudgePatternId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_DivingEvents_RefereeId",
                table: "DivingEvents",
                column: "RefereeId");

            migrationBuilder.CreateIndex(
                name: "IX_JudgeNumberAndTypes_JudgePatternId",
                table: "JudgeNumberAndTypes",
                column: "JudgePatternId");

            // This index is created before the key on the same column is added below. It serves
            // lookups of an event's judges either way.
            migrationBuilder.CreateIndex(
                name: "IX_Judges_DivingEventId",
                table: "Judges",
                column: "DivingEventId");

            migrationBuilder.CreateIndex(
                name: "IX_JudgesAwards_DiveId",
                table: "JudgesAwards",
                column: "DiveId");

            migrationBuilder.CreateIndex(
                name: "IX_ScoreboardMapping_SwimmingSettingsId",
                table: "ScoreboardMapping",
                column: "SwimmingSettingsId");

            migrationBuilder.CreateIndex(
                name: "IX_Teams_DivingMeetId",
                table: "Teams",
                column: "DivingMeetId");

            // This key is declared only here because Divers was created before DivingEvents.
            // Deleting an event deletes its Divers rows, and through them their Dives and
            // JudgesAwards.
            migrationBuilder.AddForeignKey(
                name: "FK_Divers_DivingEvents_DivingEventId",
                table: "Divers",
                column: "DivingEventId",
                principalTable: "DivingEvents",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // This closes the cycle between Judges and DivingEvents. Deleting an event deletes its
            // judges. If one of those judges is the referee or assistant referee of another event,
            // that event's column is set to NULL instead of being deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_Judges_DivingEvents_DivingEventId",
                table: "Judges",
                column: "DivingEventId",
                principalTable: "DivingEvents",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
