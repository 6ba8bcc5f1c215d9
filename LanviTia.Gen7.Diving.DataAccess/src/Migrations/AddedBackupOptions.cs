/*
 * Adds two backup columns to the DivingSettings table and rewrites the SettingsVersion value of
 * its row with Id 1, and can undo both steps. Entity Framework Core runs Up when the database
 * moves forward past this migration and Down when it is rolled back, so the two must mirror each
 * other column for column. BuildTargetModel records the whole entity model as it stands once Up
 * has run. EF Core compares that snapshot with the next migration's model to work out later schema
 * changes, so it must match what the database actually holds.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace LanviTia.Gen7.Diving.DataAccess.Migrations
{
	/// <summary>
	/// The DbContext attribute binds this migration to DivingContext. The Migration attribute gives
	/// the identifier that EF Core records in its history table. Migrations are applied in the
	/// order of these identifiers, so changing this one would reorder the step, or make EF treat it
	/// as not yet applied and run it again.
	/// </summary>
	[DbContext(typeof(DivingContext))]
    [Migration("20231002203129_AddedBackupOptions")]
    public class AddedBackupOptions : Migration
    {
        /// <summary>
        /// Up adds both columns and then overwrites SettingsVersion on the seeded row, so that the
        /// stored data agrees with the HasData seed in BuildTargetModel.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This column is nullable, so every row already in the table gets null here, and
            // readers of BackupLocation see null on those rows until a value is written.
            migrationBuilder.AddColumn<string>(
                name: "BackupLocation",
                table: "DivingSettings",
                nullable: true);

            // A non-nullable column added to a table that already has rows needs a value for them.
            // The default of false fills every existing row, the seeded settings row included,
            // which matches EnableAutomaticBackup = false in the seed data below.
            migrationBuilder.AddColumn<bool>(
                name: "EnableAutomaticBackup",
                table: "DivingSettings",
                nullable: false,
                defaultValue: false);

            // Only the row whose Id column equals 1 is touched, and that is the single row seeded
            // by HasData. SettingsVersion is written as a JSON string holding the six fields of a
            // version value, the same text that appears in the seed below.
            migrationBuilder.UpdateData(
                table: "DivingSettings",
                keyColumn: "Id",
                keyValue: 1,
                column: "SettingsVersion",
                value: "{\"Major\":1,\"Minor\":2,\"Build\":3,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}");
        }

        /// <summary>
        /// Down reverses the column changes of Up. Dropping the two columns discards any backup
        /// location or backup flag stored in them, and the values cannot be recovered by running Up
        /// again.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "BackupLocation",
                table: "DivingSettings");

            migrationBuilder.DropColumn(
                name: "EnableAutomaticBackup",
                table: "DivingSettings");

            // This writes a fixed SettingsVersion string to row 1 that differs from the one Up
            // writes. The seed in BuildTargetModel describes only the state after Up.
            migrationBuilder.UpdateData(
                table: "DivingSettings",
                keyColumn: "Id",
                keyValue: 1,
                column: "SettingsVersion",
                value: "{\"Major\":1,\"Minor\":3,\"Build\":0,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
        #pragma warning disable 612, 618
            // The ProductVersion annotation records which EF Core tooling produced this model
            // snapshot.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.3-servicing-35854");

            // Because the given and family names are marked required, their columns are NOT NULL.
            // TeamId is the required foreign key to Team that is configured further down, and its
            // index speeds up lookups of a team's athletes.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // ValueGeneratedOnAdd lets the database assign Id on insert, and every entity
                    // in this model declares its key the same way.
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

            // DegreeOfDifficulty, Order, TowerLevel and DiveStatus are NOT NULL. The nullable
            // decimals and RankAfterRound can be stored with no value. DiverId links each dive to
            // one Diver.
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

            // A diver links to an athlete, to an optional synchro athlete and to a DivingEvent,
            // and three indexes cover those keys. SubEventId is a plain int with no relationship
            // configured below, so the database enforces nothing about its value.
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

            // A diving event carries four foreign keys (AsstRefereeId, RefereeId, DivingMeetId and
            // JudgePatternId), and each of them has an index below.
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

                    // The unique index makes the link to JudgePattern one-to-one. Inserting a
                    // second event with a JudgePatternId that is already in use fails at the
                    // database.
                    b.HasIndex("JudgePatternId")
                        .IsUnique();

                    b.HasIndex("RefereeId");

                    b.ToTable("DivingEvents");
                });

            // StartDate is declared as a nullable DateTime but marked IsRequired, so its column is
            // NOT NULL and the database rejects a meet with no start date. Title is likewise
            // required.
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

            // DivingEventId is nullable, so a judge row can exist without an event. The judge is
            // tied to an event through the PanelJudges collection that is set up below.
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

            // Each row pairs a judge number with a judge type and belongs to one JudgePattern
            // through JudgePatternId.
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

            // A pattern stores only counts and a synchro flag. Its per-judge entries live in the
            // JudgeNumberAndTypes table.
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

            // Award and OriginalAward are both nullable decimals, and each award row belongs to
            // exactly one Dive through DiveId.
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

            // A team belongs to one DivingMeet. Its Name and Abbreviation are nullable.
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

            // The settings model includes BackupLocation and EnableAutomaticBackup, the two
            // columns that Up adds.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.DivingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<string>("AccentName");

                    b.Property<string>("BackupLocation");

                    b.Property<int>("CurrentSystemIdNumber");

                    b.Property<bool>("EnableAsstReferee");

                    b.Property<bool>("EnableAutomaticBackup");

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

                    // The seed contains exactly one row, with Id 1, and that is the row the
                    // UpdateData calls edit. EF Core compares these seed values with the seed of
                    // the previous model to decide which UpdateData calls a migration needs, so
                    // SettingsVersion and EnableAutomaticBackup here must agree with what Up
                    // writes.
                    b.HasData(
                        new
                        {
                            Id = 1,
                            CurrentSystemIdNumber = 1,
                            EnableAsstReferee = false,
                            EnableAutomaticBackup = false,
                            EnableJudgesHardware = true,
                            EnableMultiSystem = false,
                            EnableReferee = false,
                            InHoldMode = false,
                            LeaderboardCount = 7,
                            LeaderboardScrollTime = 2,
                            OvertakeBPlace = 3,
                            OvertakeCPlace = 0,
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
                            SelectedPrinter = "default",
                            SettingsVersion = "{\"Major\":1,\"Minor\":2,\"Build\":3,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}",
                            ShowDiveDdOnTerminals = true,
                            ShowDiverAffiliationOnTerminals = true,
                            ShowDiverNameOnTerminals = true,
                            ShowJudgesAwardsOnTerminals = true,
                            SystemCount = 1,
                            UseHighSchoolDDsByDefault = false
                        });
                });

            // A mapping row belongs to the settings row through the SwimmingSettingsId foreign
            // key. ChannelNumber and IsDynamicModule are required, while MappedModule is optional.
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

            // The blocks from here on add the foreign keys between the entities declared above.
            // With Cascade, deleting a principal row also deletes its dependent rows. For example,
            // deleting a DivingMeet removes its events and teams, deleting a team removes its
            // athletes, and the chain continues down through divers, dives and judges' awards.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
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
                    // Athlete and SynchroAthlete both point at Athlete, and Athlete has no inverse
                    // collection for either. Only AthleteId cascades. SynchroAthleteId sets no
                    // delete behavior, so EF Core's default for an optional key applies.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("DiversDb")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "SynchroAthlete")
                        .WithMany()
                        .HasForeignKey("SynchroAthleteId");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    // Referee and assistant referee are separate references to Judge with no
                    // inverse collection, so one judge can fill either role on many events.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "AsstReferee")
                        .WithMany()
                        .HasForeignKey("AsstRefereeId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("EventsDb")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Naming DivingEvent in HasForeignKey makes the event the side that holds the
                    // key of this one-to-one link. Deleting the JudgePattern therefore deletes the
                    // event that uses it.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithOne()
                        .HasForeignKey("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "Referee")
                        .WithMany()
                        .HasForeignKey("RefereeId")
                        .OnDelete(DeleteBehavior.SetNull);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    // Judge has no navigation back to its event. The event reaches its judges
                    // through PanelJudges, and deleting an event deletes its panel judges.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent")
                        .WithMany("PanelJudges")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    // Deleting a pattern removes all of its judge number and type entries.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithMany("JudgeTypes")
                        .HasForeignKey("JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    // Deleting a dive removes every judge's award recorded for it.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Dive", "Dive")
                        .WithMany("AwardsDb")
                        .HasForeignKey("DiveId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("Teams")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    // ScoreboardMapping has no navigation to its settings row, which reaches its
                    // mappings through ScoreboardMappings. Deleting the settings row removes those
                    // mappings.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Settings.DivingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        #pragma warning restore 612, 618
        }
    }
}
