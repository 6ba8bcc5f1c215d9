/*
 * Tears down the diving-meet database schema and describes, through Entity Framework Core's model
 * builder, the entity model this migration targets. Down drops one foreign key and then every
 * table, ordered so that no table is dropped while another still holds a foreign key into it.
 * BuildTargetModel declares each entity's columns, keys and indexes first, then wires all
 * relationships and delete behaviours in a second pass. The relationships form cascade chains from
 * a meet down to individual judges' awards, and the settings table gets one seeded row.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;

namespace LanviTia.Gen7.Diving.DataAccess.Migrations
{
    public partial class InitialMigration : Migration
    {
        /// <summary>
        /// Works from dependents toward principals; for example Dives goes before Divers because
        /// Dives.DiverId references Divers, and Divers goes before Athletes and DivingEvents for
        /// the same reason.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Judges and DivingEvents reference each other: Judges.DivingEventId points at events,
            // while events point at judges through RefereeId and AsstRefereeId. Removing this one
            // constraint first breaks the cycle, so DivingEvents can be dropped below before
            // Judges.
            migrationBuilder.DropForeignKey(
                name: "FK_Judges_DivingEvents_DivingEventId",
                table: "Judges");

            // Depends on JudgePatterns, which is dropped last, so it has to go now.
            migrationBuilder.DropTable(
                name: "JudgeNumberAndTypes");

            // Awards reference Dives, so they go before Dives.
            migrationBuilder.DropTable(
                name: "JudgesAwards");

            // Mapping rows reference DivingSettings through SwimmingSettingsId and must go before
            // that table.
            migrationBuilder.DropTable(
                name: "ScoreboardMapping");

            migrationBuilder.DropTable(
                name: "Dives");

            migrationBuilder.DropTable(
                name: "DivingSettings");

            // Divers hold foreign keys to Athletes, DivingEvents and a second optional one to
            // Athletes, so all of those tables stay until this point.
            migrationBuilder.DropTable(
                name: "Divers");

            // Athletes reference Teams, so Teams can only be dropped after this.
            migrationBuilder.DropTable(
                name: "Athletes");

            migrationBuilder.DropTable(
                name: "Teams");

            // DivingEvents still references Judges, DivingMeets and JudgePatterns, which is why
            // those three come after it.
            migrationBuilder.DropTable(
                name: "DivingEvents");

            // Safe to drop only because its own foreign key to DivingEvents was removed at the
            // start and the DivingEvents table is already gone.
            migrationBuilder.DropTable(
                name: "Judges");

            migrationBuilder.DropTable(
                name: "DivingMeets");

            // Last, because both DivingEvents and JudgeNumberAndTypes pointed at it.
            migrationBuilder.DropTable(
                name: "JudgePatterns");
        }
        /// <summary>
        /// Entity Framework Core reads this model as the state the database is in once the
        /// migration has been applied, and compares later model changes against it. Entities are
        /// named by string rather than by CLR type, so the description does not depend on the model
        /// classes' current shape.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Warnings 612 and 618 are the C# obsolete-member warnings; they are suppressed for
            // the whole method body.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.1.1-rtm-30846");

            // Only scalar columns are declared in this first pass; navigations and delete rules
            // for every entity follow in the second block further down.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // Each Id is store-generated on insert, so new rows leave it at zero and the
                    // database assigns the value.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AthleteStatus");

                    // Strings are nullable columns by default; IsRequired makes FamilyName, and
                    // GivenName below, NOT NULL.
                    b.Property<string>("FamilyName")
                        .IsRequired();

                    b.Property<int>("Gender");

                    b.Property<string>("GivenName")
                        .IsRequired();

                    b.Property<int>("TeamId");

                    b.HasKey("Id");

                    // Each foreign-key column gets a non-unique index so lookups by parent, such
                    // as all athletes of a team, avoid a full scan.
                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

            // One row per attempted dive; DiverId ties it to a Diver entry, and judges' awards
            // hang off it through JudgesAwards.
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

                    // Score and SubTotal are nullable, so a dive that has not been scored can be
                    // stored without a placeholder number.
                    b.Property<decimal?>("Score");

                    b.Property<decimal?>("SubTotal");

                    b.Property<TimeSpan>("TimeToComplete");

                    b.Property<int>("TowerLevel");

                    b.HasKey("Id");

                    b.HasIndex("DiverId");

                    b.ToTable("Dives");
                });

            // A Diver links an Athlete to one DivingEvent, so the same athlete appears as a
            // separate Diver row in each event entered.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AthleteId");

                    b.Property<int>("AthleteStatus");

                    // CutAfterRound and Order are nullable ints; the remaining ints, such as
                    // RecvdOrder and SubEventId, are NOT NULL.
                    b.Property<int?>("CutAfterRound");

                    b.Property<int>("DivingEventId");

                    b.Property<bool>("IsCut");

                    b.Property<string>("MeetManagementId");

                    b.Property<int?>("Order");

                    b.Property<int>("RecvdOrder");

                    b.Property<decimal?>("StartingScore");

                    b.Property<int>("SubEventId");

                    // The only nullable foreign key on Diver; below it maps to a second, optional
                    // Athlete relationship that has no delete rule set.
                    b.Property<int?>("SynchroAthleteId");

                    b.Property<DateTime>("TimeEntered");

                    b.Property<decimal?>("TotalScore");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("DivingEventId");

                    b.HasIndex("SynchroAthleteId");

                    b.ToTable("Divers");
                });

            // Carries two foreign keys to Judges (RefereeId and AsstRefereeId), one to DivingMeets
            // and one to JudgePatterns; the relationships for these are configured in the second
            // pass.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    // Non-nullable, so every event row needs an existing judge as assistant
                    // referee, and the same holds for RefereeId.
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

                    // The unique index enforces the one-to-one link set up below: two events
                    // cannot share a JudgePattern row.
                    b.HasIndex("JudgePatternId")
                        .IsUnique();

                    b.HasIndex("RefereeId");

                    b.ToTable("DivingEvents");
                });

            // Root of the largest cascade tree; Teams and DivingEvents both cascade from it.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingMeet", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime?>("EndDate");

                    b.Property<string>("Host");

                    b.Property<bool>("IsArchived");

                    b.Property<string>("Location");

                    // The CLR type is nullable, but IsRequired still makes the column NOT NULL, so
                    // a meet row cannot be stored without a start date.
                    b.Property<DateTime?>("StartDate")
                        .IsRequired();

                    b.Property<string>("Title")
                        .IsRequired();

                    b.HasKey("Id");

                    b.ToTable("DivingMeets");
                });

            // DivingEventId is nullable, so a judge can exist without belonging to any event's
            // panel.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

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

            // Rows list the judge numbers and types belonging to one JudgePattern; they are
            // removed together with their pattern.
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

            // Holds the panel size and how many scores are cast out; an event links to exactly one
            // pattern.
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

            // One judge's award for one dive; JudgeNumber and JudgeType are stored as plain ints
            // and do not reference the Judges table.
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

                    // Award and OriginalAward are both nullable decimals, so either can be empty
                    // independently of the other.
                    b.Property<decimal?>("OriginalAward");

                    b.Property<bool>("TakeAverage");

                    b.HasKey("Id");

                    b.HasIndex("DiveId");

                    b.ToTable("JudgesAwards");
                });

            // Teams belong to a single meet through DivingMeetId and own their athletes.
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

            // Application-wide settings stored as a table; the seed below provides the row with Id
            // 1.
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

                    b.Property<int?>("LeaderboardCount");

                    b.Property<int>("LeaderboardScrollTime");

                    b.Property<int>("OvertakeBPlace");

                    b.Property<int>("OvertakeCPlace");

                    b.Property<int>("PaperSize");

                    b.Property<bool>("PrintSponsorMessage");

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

                    // HasData seeds exactly one row with a fixed key of 1. Properties left out of
                    // the seed, such as AccentName, ThemeName and the nullable LeaderboardCount,
                    // are stored as null.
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
                            SettingsVersion = "{\"Major\":1,\"Minor\":2,\"Build\":0,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}",
                            ShowDiveDdOnTerminals = true,
                            ShowDiverAffiliationOnTerminals = true,
                            ShowDiverNameOnTerminals = true,
                            ShowJudgesAwardsOnTerminals = true,
                            SystemCount = 1
                        });
                });

            // Rows map a channel number to an optional module and belong to a settings row.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    // Despite its name, this column is the foreign key to DivingSettings, as the
                    // relationship at the end of the method configures.
                    b.Property<int>("SwimmingSettingsId");

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMapping");
                });

            // The second pass over the same entities adds only relationships. Cascade deletes
            // chain, so for example deleting a DivingMeet removes its Teams, then their Athletes,
            // then Divers that reference those athletes, then their Dives and finally those dives'
            // JudgesAwards.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Team", "Team")
                        .WithMany("AthletesDb")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    // Deleting a Diver removes its dives, and through the JudgesAward relationship
                    // below, their awards as well.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Diver", "Diver")
                        .WithMany("DivesDb")
                        .HasForeignKey("DiverId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    // WithMany() with no argument means Athlete has no collection navigation back
                    // to its Diver rows; deleting the athlete still cascades to them.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("DiversDb")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // No OnDelete call, so the optional relationship keeps Entity Framework Core's
                    // default behaviour of ClientSetNull: tracked dependents get the key nulled in
                    // memory, and the database itself takes no action.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "SynchroAthlete")
                        .WithMany()
                        .HasForeignKey("SynchroAthleteId");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    // Restrict means a judge who is the assistant referee of any event cannot be
                    // deleted while that event exists; the Referee relationship below behaves the
                    // same way.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "AsstReferee")
                        .WithMany()
                        .HasForeignKey("AsstRefereeId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("EventsDb")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // A one-to-one where DivingEvent is the dependent; deleting the JudgePattern
                    // cascades and deletes the event that uses it, and with it that event's divers
                    // and panel judges.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithOne()
                        .HasForeignKey("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "Referee")
                        .WithMany()
                        .HasForeignKey("RefereeId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    // Deleting an event deletes its panel judges even though DivingEventId is
                    // nullable, because Cascade is set here rather than a null-setting behaviour.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("PanelJudges")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    // Supplies the JudgeTypes collection on JudgePattern; the rows are removed
                    // when their pattern is deleted.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithMany("JudgeTypes")
                        .HasForeignKey("JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    // Awards are owned by their dive and exposed on it through the AwardsDb
                    // collection.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Dive", "Dive")
                        .WithMany("AwardsDb")
                        .HasForeignKey("DiveId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    // Deleting a meet deletes its teams, which then cascades on to athletes and
                    // their diver entries.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("Teams")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    // The dependent side has no navigation property, so only
                    // DivingSettings.ScoreboardMappings reaches these rows; they are removed with
                    // the settings row.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Settings.DivingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
#pragma warning restore 612, 618
        }
    }
}
