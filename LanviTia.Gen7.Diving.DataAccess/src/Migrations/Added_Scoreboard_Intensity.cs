/*
 * Adds a non-null integer ScoreboardIntensity column to the DivingSettings table, sets it to 7 on
 * the seeded settings row with Id 1, and moves that row's SettingsVersion JSON from build 17 to
 * build 21. Down drops the column and writes the build 17 JSON back. The DbContext attribute ties
 * the class to DivingContext, and the Migration attribute gives the id that places it in that
 * context's migration chain. BuildTargetModel issues no SQL: it records the whole entity model,
 * seed row included, as it stands once Up has run, so the migrations tooling can work from that
 * snapshot instead of the current entity classes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;
using System;

namespace LanviTia.Gen7.Diving.DataAccess.Migrations
{
    /// <summary>
    /// Migrations are applied in ascending order of the id string in the Migration attribute, so
    /// changing that id changes where this step falls relative to the others for DivingContext.
    /// </summary>
    [DbContext(typeof(DivingContext))]
    [Migration("20190723152713_Added_Scoreboard_Intensity")]
    public class Added_Scoreboard_Intensity : Migration
    {
        /// <summary>
        /// AddColumn has to run before UpdateData, because the update writes to ScoreboardIntensity
        /// and that column does not exist until it is added.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A non-null column cannot be added to a table that already has rows unless it gets a
            // value, so defaultValue 0 fills every existing row. Only row Id 1 is raised to 7
            // afterwards, so any other rows keep 0.
            migrationBuilder.AddColumn<int>(
                name: "ScoreboardIntensity",
                table: "DivingSettings",
                nullable: false,
                defaultValue: 0);

            // Matches by key on Id = 1 only, so a database without that row is left unchanged.
            // Values pair with columns by position: ScoreboardIntensity gets 7 and SettingsVersion
            // gets the build 21 JSON. Both equal the HasData values in BuildTargetModel below.
            migrationBuilder.UpdateData(
                table: "DivingSettings",
                keyColumn: "Id",
                keyValue: 1,
                columns: new[] { "ScoreboardIntensity", "SettingsVersion" },
                values: new object[] { 7, "{\"Major\":1,\"Minor\":1,\"Build\":21,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}" });
        }

        /// <summary>
        /// Dropping the column discards every stored intensity value. Applying Up again restores 7
        /// on row Id 1 and 0 on all other rows, not whatever values were there before.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(name: "ScoreboardIntensity", table: "DivingSettings");

            // Only SettingsVersion is written here because ScoreboardIntensity is already gone
            // after the drop. The row is again matched by Id = 1, and the JSON goes back to build
            // 17.
            migrationBuilder.UpdateData(
                table: "DivingSettings",
                keyColumn: "Id",
                keyValue: 1,
                column: "SettingsVersion",
                value: "{\"Major\":1,\"Minor\":1,\"Build\":17,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}");
        }

        /// <summary>
        /// Describes the model after this migration, using the same fluent API as OnModelCreating.
        /// Edits here change no schema; they only change what the tooling believes the model was at
        /// this point.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.3-servicing-35854");

            // Entities are named by full type-name strings rather than generic type arguments, so
            // this snapshot keeps compiling if the model classes are later renamed or moved.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // ValueGeneratedOnAdd on the int key lets the database assign Id on insert.
                    // Every entity below declares its key the same way.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AthleteStatus");

                    b.Property<string>("FamilyName")
                        .IsRequired();

                    b.Property<int>("Gender");

                    b.Property<string>("GivenName")
                        .IsRequired();

                    b.Property<int>("TeamId");

                    b.HasKey("Id");

                    // This index backs the TeamId foreign key that is tied to Team in the
                    // relationship block further down.
                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

            // RankAfterRound, Score, SubTotal and TotalAfterRound are nullable, so a dive row can
            // be stored with none of them set. DegreeOfDifficulty and TimeToComplete are required.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<decimal>("DegreeOfDifficulty");

                    b.Property<string>("DiveNumber");

                    b.Property<string>("DiveNumberB");

                    b.Property<int>("DiveStatus");

                    b.Property<int>("DiverId");

                    b.Property<int>("Order");

                    b.Property<int?>("RankAfterRound");

                    b.Property<decimal?>("Score");

                    b.Property<decimal?>("SubTotal");

                    b.Property<TimeSpan>("TimeToComplete");

                    b.Property<decimal?>("TotalAfterRound");

                    b.Property<int>("TowerLevel");

                    b.HasKey("Id");

                    b.HasIndex("DiverId");

                    b.ToTable("Dives");
                });

            // Diver has two foreign keys to Athlete, each with its own index. AthleteId is a
            // required int, while SynchroAthleteId is nullable, so a diver row can exist without a
            // second athlete.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AthleteId");

                    b.Property<int>("AthleteStatus");

                    b.Property<int?>("CutAfterRound");

                    b.Property<int>("DivingEventId");

                    b.Property<bool>("IsCut");

                    b.Property<string>("MeetManagementId");

                    b.Property<int?>("Order");

                    b.Property<int>("RecvdOrder");

                    b.Property<decimal?>("StartingScore");

                    b.Property<int>("SubEventId");

                    b.Property<int?>("SynchroAthleteId");

                    b.Property<DateTime>("TimeEntered");

                    b.Property<decimal?>("TotalScore");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("DivingEventId");

                    b.HasIndex("SynchroAthleteId");

                    b.ToTable("Divers");
                });

            // StartTime, EventNumber, LowerAge and UpperAge are nullable. The int keys
            // AsstRefereeId, RefereeId, DivingMeetId and JudgePatternId are not.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AsstRefereeId");

                    b.Property<string>("CustomAgeGroupString");

                    b.Property<int>("DiverOrder");

                    b.Property<bool>("DiverOrderSet");

                    b.Property<int>("DivingBoard");

                    b.Property<int>("DivingEventStatus");

                    b.Property<int>("DivingMeetId");

                    b.Property<int>("EventGender");

                    b.Property<int?>("EventNumber");

                    b.Property<int>("EventRound");

                    b.Property<bool>("FromMeetManagement");

                    b.Property<bool>("IsSynchro");

                    b.Property<int>("JudgePatternId");

                    b.Property<int?>("LowerAge");

                    b.Property<int>("NumberOfRounds");

                    b.Property<int>("RefereeId");

                    b.Property<DateTime?>("StartTime");

                    b.Property<string>("Tag");

                    b.Property<int?>("UpperAge");

                    b.HasKey("Id");

                    b.HasIndex("AsstRefereeId");

                    b.HasIndex("DivingMeetId");

                    // Because this index is unique, no two events can share a JudgePatternId. It
                    // pairs with the WithOne relationship configured below.
                    b.HasIndex("JudgePatternId")
                        .IsUnique();

                    b.HasIndex("RefereeId");

                    b.ToTable("DivingEvents");
                });

            // Title is required and StartDate is marked IsRequired even though it is typed
            // DateTime?, so the StartDate column is declared non-null. EndDate, Host and Location
            // are optional.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingMeet", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime?>("EndDate");

                    b.Property<string>("Host");

                    b.Property<bool>("IsArchived");

                    b.Property<string>("Location");

                    b.Property<DateTime?>("StartDate")
                        .IsRequired();

                    b.Property<string>("Title")
                        .IsRequired();

                    b.HasKey("Id");

                    b.ToTable("DivingMeets");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // DivingEventId is nullable here, so a judge row can exist with no event
                    // attached. It is still indexed for the PanelJudges relationship below.
                    b.Property<int?>("DivingEventId");

                    b.Property<string>("FamilyName");

                    b.Property<string>("GivenName");

                    b.Property<int>("Number");

                    b.Property<string>("Panel");

                    b.Property<string>("Team");

                    b.HasKey("Id");

                    b.HasIndex("DivingEventId");

                    b.ToTable("Judges");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("JudgePatternId");

                    b.Property<int>("JudgeType");

                    b.Property<int>("Number");

                    b.HasKey("Id");

                    b.HasIndex("JudgePatternId");

                    b.ToTable("JudgeNumberAndTypes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgePattern", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<bool>("IsSynchro");

                    b.Property<int>("NumberOfJudges");

                    b.Property<int>("NumberOfScoresCastOut");

                    b.HasKey("Id");

                    b.ToTable("JudgePatterns");
                });

            // Award and OriginalAward are both nullable decimals, so either can be absent
            // independently. DiveId links each award to exactly one dive.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<decimal?>("Award");

                    b.Property<int>("CastOutStatus");

                    b.Property<int>("DiveId");

                    b.Property<bool>("IsUsed");

                    b.Property<int>("JudgeNumber");

                    b.Property<int>("JudgeType");

                    b.Property<decimal?>("OriginalAward");

                    b.Property<bool>("TakeAverage");

                    b.HasKey("Id");

                    b.HasIndex("DiveId");

                    b.ToTable("JudgesAwards");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("Abbreviation");

                    b.Property<int>("DivingMeetId");

                    b.Property<string>("Name");

                    b.HasKey("Id");

                    b.HasIndex("DivingMeetId");

                    b.ToTable("Teams");
                });

            // Application settings are stored as one column per property. The ScoreboardIntensity
            // property here is the column that this migration's Up adds.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.DivingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AccentName");

                    b.Property<int>("CurrentSystemIdNumber");

                    b.Property<bool>("EnableAsstReferee");

                    b.Property<bool>("EnableJudgesHardware");

                    b.Property<bool>("EnableMultiSystem");

                    b.Property<bool>("EnableReferee");

                    b.Property<bool>("InHoldMode");

                    // LeaderboardCount is nullable and is not set in the seed row below, so it
                    // stays null there.
                    b.Property<int?>("LeaderboardCount");

                    b.Property<int>("LeaderboardScrollTime");

                    b.Property<int>("OvertakeBPlace");

                    b.Property<int>("OvertakeCPlace");

                    b.Property<int>("PaperSize");

                    b.Property<bool>("PrintSponsorMessage");

                    b.Property<int>("ScoreboardIntensity");

                    b.Property<int>("ScoreboardNameCasingIndiv");

                    b.Property<int>("ScoreboardNameCasingSynchro");

                    b.Property<int>("ScoreboardNameFormatIndiv");

                    b.Property<int>("ScoreboardNameFormatSynchro");

                    b.Property<int>("ScreenNameCasingIndiv");

                    b.Property<int>("ScreenNameCasingSynchro");

                    b.Property<int>("ScreenNameFormatIndiv");

                    b.Property<int>("ScreenNameFormatSynchro");

                    b.Property<bool>("ScrollLeaderboard");

                    b.Property<string>("SelectedPrinter");

                    b.Property<string>("SettingsVersion");

                    b.Property<bool>("ShowDiveDdOnTerminals");

                    b.Property<bool>("ShowDiverAffiliationOnTerminals");

                    b.Property<bool>("ShowDiverNameOnTerminals");

                    b.Property<bool>("ShowJudgesAwardsOnTerminals");

                    b.Property<int>("SystemCount");

                    b.Property<string>("ThemeName");

                    b.HasKey("Id");

                    b.ToTable("DivingSettings");

                    // This seed row is the row that Up and Down target with keyValue 1. Its
                    // ScoreboardIntensity and SettingsVersion equal what Up writes; if they
                    // differed, the next model comparison would see changed seed data and emit
                    // another UpdateData. AccentName, LeaderboardCount and ThemeName are not
                    // listed, so they receive no seed value.
                    b.HasData(
                        new
                        {
                            Id = 1,
                            CurrentSystemIdNumber = 1,
                            EnableAsstReferee = false,
                            EnableJudgesHardware = true,
                            EnableMultiSystem = false,
                            EnableReferee = false,
                            InHoldMode = false,
                            LeaderboardScrollTime = 7,
                            OvertakeBPlace = 2,
                            OvertakeCPlace = 3,
                            PaperSize = 0,
                            PrintSponsorMessage = false,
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
                            SettingsVersion = "{\"Major\":1,\"Minor\":1,\"Build\":21,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}",
                            ShowDiveDdOnTerminals = true,
                            ShowDiverAffiliationOnTerminals = true,
                            ShowDiverNameOnTerminals = true,
                            ShowJudgesAwardsOnTerminals = true,
                            SystemCount = 1
                        });
                });

            // The foreign key to DivingSettings is the property SwimmingSettingsId, and the
            // relationship block at the end refers to it by that name.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    b.Property<int>("SwimmingSettingsId");

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMapping");
                });

            // Relationship blocks come after all property blocks and reopen the same entities by
            // name. Deleting a team cascades to its athletes, which the team reaches through
            // AthletesDb.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Team", "Team")
                        .WithMany("AthletesDb")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a diver cascades to its dives, collected on the diver as DivesDb.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Diver", "Diver")
                        .WithMany("DivesDb")
                        .HasForeignKey("DiverId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting an athlete cascades to divers that reference it through AthleteId. No
            // collection is declared on Athlete for this link, so the relationship is navigable
            // only from Diver.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Deleting an event removes its divers, and through the Dive and JudgesAward
                    // cascades also their dives and awards.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("DiversDb")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // No OnDelete is given for this optional key, so deleting the second athlete
                    // follows the EF Core default for an optional relationship instead of
                    // cascading.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "SynchroAthlete")
                        .WithMany()
                        .HasForeignKey("SynchroAthleteId");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    // Deleting the referenced judge is configured as SetNull rather than cascade,
                    // so the event is not removed along with its assistant referee.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "AsstReferee")
                        .WithMany()
                        .HasForeignKey("AsstRefereeId")
                        .OnDelete(DeleteBehavior.SetNull);

                    // Deleting a meet cascades to its events, which in turn removes divers, dives,
                    // awards and panel judges through the cascades configured on those entities.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("EventsDb")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // WithOne combined with the unique index above makes each JudgePattern belong
                    // to at most one event. A one-to-one relationship needs the dependent side
                    // named explicitly, which HasForeignKey does by giving DivingEvent as the
                    // owner of JudgePatternId.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithOne()
                        .HasForeignKey("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Same as AsstReferee: removing the referee judge is set to SetNull rather
                    // than deleting the event.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "Referee")
                        .WithMany()
                        .HasForeignKey("RefereeId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            // A judge's DivingEventId may be null, but when it is set, deleting that event also
            // deletes the judge through PanelJudges.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("PanelJudges")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    // Deleting a judge pattern removes its JudgeTypes rows. Because of the
                    // one-to-one cascade above, deleting the pattern also removes the event that
                    // uses it.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithMany("JudgeTypes")
                        .HasForeignKey("JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a dive removes its awards, collected on the dive as AwardsDb.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Dive", "Dive")
                        .WithMany("AwardsDb")
                        .HasForeignKey("DiveId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a meet removes its teams, and through the Athlete cascade above it removes
            // those teams' athletes as well.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("Teams")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // No navigation name is given on this side, so ScoreboardMapping has no reference back
            // to its settings. DivingSettings reaches its mappings through ScoreboardMappings, and
            // deleting the settings row deletes them.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Settings.DivingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
#pragma warning restore 612, 618
        }
    }
}
