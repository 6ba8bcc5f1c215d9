/*
 * Moves the diving database schema and its stored settings version from 1.1.22 to 1.3.0 and back.
 * Up adds two nullable text columns to DivingEvents and a nullable decimal column to Dives, then
 * rewrites the SettingsVersion JSON on the DivingSettings row whose Id is 1. Down drops the same
 * three columns and writes the 1.1.22 stamp back onto that row. BuildTargetModel describes the
 * whole entity model, with its indexes, relationships and seeded settings row, as it stands after
 * Up. EF Core reads that description as this migration's target model and never runs it against
 * the database.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace LanviTia.Gen7.Diving.DataAccess.Migrations
{
    /// <summary>
    /// DbContext ties this migration to DivingContext, so the tooling lists it only for that
    /// context. The Migration id is what EF sorts by and records in its history table once Up has
    /// run. Changing the id would make a database that already recorded the old id treat this
    /// migration as pending again.
    /// </summary>
    [DbContext(typeof(DivingContext))]
    [Migration("20230608220227_v1.3.0_Changes")]
    public class v130_Changes : Migration
    {
        /// <summary>
        /// Each column is added as nullable, so rows that already exist receive NULL and need no
        /// default value. The version stamp is written last, after the schema matches the new
        /// model.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Events stored before this migration keep NULL here, so code that reads
            // PanelARoundsString must accept a missing value.
            migrationBuilder.AddColumn<string>(
                name: "PanelARoundsString",
                table: "DivingEvents",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PanelBRoundsString",
                table: "DivingEvents",
                nullable: true);

            // No column type or precision is given, so the provider's default decimal mapping
            // applies. Existing Dives rows get NULL.
            migrationBuilder.AddColumn<decimal>(
                name: "PanelAverageAward",
                table: "Dives",
                nullable: true);

            // Only the row with Id 1 changes, which is the single row seeded by HasData in
            // BuildTargetModel. The JSON fields mirror the public properties of System.Version.
            // This string must stay equal to the seeded SettingsVersion below, or the next model
            // diff would emit another UpdateData for it.
            migrationBuilder.UpdateData(
                table: "DivingSettings",
                keyColumn: "Id",
                keyValue: 1,
                column: "SettingsVersion",
                value: "{\"Major\":1,\"Minor\":3,\"Build\":0,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}"
            );
        }

        /// <summary>
        /// Undoes Up in the same order: three column drops, then the version stamp.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards every value stored in it. Running Up again brings the
            // column back holding NULL, not the old values.
            migrationBuilder.DropColumn(
                name: "PanelARoundsString",
                table: "DivingEvents");

            migrationBuilder.DropColumn(
                name: "PanelBRoundsString",
                table: "DivingEvents");

            migrationBuilder.DropColumn(
                name: "PanelAverageAward",
                table: "Dives");

            // Writes the 1.1.22 stamp back onto the Id 1 row, so after a rollback the stored
            // SettingsVersion no longer reads 1.3.0.
            migrationBuilder.UpdateData(
                table: "DivingSettings",
                keyColumn: "Id",
                keyValue: 1,
                column: "SettingsVersion",
                value: "{\"Major\":1,\"Minor\":1,\"Build\":22,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}"
            );
        }

        /// <summary>
        /// Names entities by their full type-name strings, not CLR types. The model stays readable
        /// even if those classes later change shape.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The annotation is metadata about the model and has no effect on the schema.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.3-servicing-35854");

            // FamilyName and GivenName are marked required, so their columns are NOT NULL. The
            // TeamId index backs the Team relationship configured further down.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // ValueGeneratedOnAdd lets the database assign the key on insert. Every entity
                    // below configures its Id the same way.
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

                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

            // Score, SubTotal, TotalAfterRound, RankAfterRound and PanelAverageAward are nullable,
            // so these columns accept NULL. DegreeOfDifficulty, Order, TimeToComplete and
            // TowerLevel are non-nullable value types and always hold a value.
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

                    // The decimal? type is what makes this the nullable column that Up adds to
                    // Dives.
                    b.Property<decimal?>("PanelAverageAward");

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

            // A Diver refers to Athletes twice, through AthleteId and SynchroAthleteId. Each key
            // has its own index so lookups from either side stay indexed.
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

                    // SynchroAthleteId is nullable, so a Diver row may name no partner athlete.
                    b.Property<int?>("SynchroAthleteId");

                    b.Property<DateTime>("TimeEntered");

                    b.Property<decimal?>("TotalScore");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("DivingEventId");

                    b.HasIndex("SynchroAthleteId");

                    b.ToTable("Divers");
                });

            // RefereeId, AsstRefereeId and JudgePatternId are non-nullable ints, so every event
            // row must point at existing Judge and JudgePattern rows.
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

                    // PanelARoundsString and PanelBRoundsString are the two columns Up adds. They
                    // have no length limit and may be NULL.
                    b.Property<string>("PanelARoundsString");

                    b.Property<string>("PanelBRoundsString");

                    b.Property<int>("RefereeId");

                    b.Property<DateTime?>("StartTime");

                    b.Property<string>("Tag");

                    b.Property<int?>("UpperAge");

                    b.Property<bool>("UseHighSchoolDDs");

                    b.HasKey("Id");

                    b.HasIndex("AsstRefereeId");

                    b.HasIndex("DivingMeetId");

                    // The unique index allows at most one DivingEvent per JudgePattern, matching
                    // the one-to-one relationship configured below. Inserting a second event with
                    // the same JudgePatternId fails at the database.
                    b.HasIndex("JudgePatternId")
                        .IsUnique();

                    b.HasIndex("RefereeId");

                    b.ToTable("DivingEvents");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingMeet", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<DateTime?>("EndDate");

                    b.Property<string>("Host");

                    b.Property<bool>("IsArchived");

                    b.Property<string>("Location");

                    // The CLR type is nullable, but IsRequired makes the column NOT NULL. Saving a
                    // meet whose StartDate is null is therefore rejected by the database.
                    b.Property<DateTime?>("StartDate")
                        .IsRequired();

                    b.Property<string>("Title")
                        .IsRequired();

                    b.HasKey("Id");

                    b.ToTable("DivingMeets");
                });

            // DivingEventId is nullable, so a Judge row can exist without belonging to an event's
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

            // Each row pairs a judge Number with a JudgeType inside one JudgePattern. The
            // JudgePatternId index backs that relationship.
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

            // Award and OriginalAward are both nullable decimals, while JudgeNumber, JudgeType and
            // CastOutStatus always hold values. DiveId is indexed for the Dive relationship.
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

            // DivingMeetId is non-nullable, so each Team belongs to exactly one meet.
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

            // Holds application-wide settings in one table. HasData below seeds the row with Id 1
            // that both Up and Down update.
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

                    b.Property<bool>("PreEfCoreDataMigrated");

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

                    b.Property<bool>("UseHighSchoolDDsByDefault");

                    b.HasKey("Id");

                    b.ToTable("DivingSettings");

                    // EF compares seed values between model snapshots. Editing any value here in a
                    // later model produces an UpdateData in the next migration. AccentName,
                    // LeaderboardCount and SelectedPrinter are not seeded, so the seeded row holds
                    // NULL for them.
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
                            PreEfCoreDataMigrated = false,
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
                            ThemeName = "default",
                            SettingsVersion = "{\"Major\":1,\"Minor\":3,\"Build\":0,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}",
                            ShowDiveDdOnTerminals = true,
                            ShowDiverAffiliationOnTerminals = true,
                            ShowDiverNameOnTerminals = true,
                            ShowJudgesAwardsOnTerminals = true,
                            SystemCount = 1,
                            UseHighSchoolDDsByDefault = false
                        });
                });

            // The foreign key column is named SwimmingSettingsId and refers to DivingSettings, as
            // configured below. The table name is the singular ScoreboardMapping.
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

            // Relationships are configured in a second pass over the same entity names, which EF
            // merges with the property definitions above. Taken together, deleting a DivingMeet
            // removes its Teams and DivingEvents. Each removed event takes its Divers and panel
            // Judges with it, each Diver its Dives, and each Dive its JudgesAwards.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // Cascade means deleting a Team also deletes its Athletes. Through the
                    // AthleteId link below, their Diver rows go as well.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Team", "Team")
                        .WithMany("AthletesDb")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Diver", "Diver")
                        .WithMany("DivesDb")
                        .HasForeignKey("DiverId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    // WithMany() with no name gives Athlete no collection of Divers. The cascade
                    // still deletes a Diver when its main Athlete is deleted.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("DiversDb")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // No delete behaviour is set and the key is nullable. Unlike AthleteId,
                    // deleting the partner athlete is not configured to delete the Diver.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "SynchroAthlete")
                        .WithMany()
                        .HasForeignKey("SynchroAthleteId");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    // Restrict blocks deleting a Judge while any DivingEvent still names it as
                    // AsstReferee. Those events must point elsewhere or be removed first.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "AsstReferee")
                        .WithMany()
                        .HasForeignKey("AsstRefereeId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("EventsDb")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // JudgePattern is the principal and DivingEvent holds the key, as the
                    // HasForeignKey entity name states. Because of the cascade, deleting a pattern
                    // deletes the event that uses it.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithOne()
                        .HasForeignKey("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Same Restrict rule as AsstReferee: a Judge named as Referee by any event
                    // cannot be deleted first.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "Referee")
                        .WithMany()
                        .HasForeignKey("RefereeId")
                        .OnDelete(DeleteBehavior.Restrict);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    // No navigation name is given, so Judge has no property leading back to its
                    // event. Deleting an event deletes the Judges in its PanelJudges collection.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent")
                        .WithMany("PanelJudges")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a JudgePattern deletes all its JudgeNumberAndType rows through the
            // JudgeTypes collection.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithMany("JudgeTypes")
                        .HasForeignKey("JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Awards depend entirely on their Dive, so deleting a Dive removes every JudgesAward
            // that refers to it.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Dive", "Dive")
                        .WithMany("AwardsDb")
                        .HasForeignKey("DiveId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // A meet's Teams go with the meet, and through the Team cascade above so do their
            // Athletes.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("Teams")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    // The key column SwimmingSettingsId points at DivingSettings, and
                    // ScoreboardMapping has no navigation back. Deleting the settings row removes
                    // all of its mappings.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Settings.DivingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
