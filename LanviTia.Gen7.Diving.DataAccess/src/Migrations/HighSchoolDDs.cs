/*
 * Adds two non-null boolean columns to DivingSettings and one to DivingEvents, then rewrites the
 * stored SettingsVersion JSON on the settings row with Id 1 from build 21 to build 22. EF Core
 * runs Up when this migration is applied and Down when it is reverted, and Down undoes each step
 * of Up. BuildTargetModel does not touch the database. It describes the entities, keys, indexes,
 * relationships and seed row as they stand after Up, and EF Core compares that model with the live
 * model to work out what the next migration must change.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.Common.Models;

#pragma warning disable 1591

namespace LanviTia.Gen7.Diving.DataAccess.Migrations
{
    /// <summary>
    /// DbContext ties this migration to DivingContext. EF Core orders migrations by the Migration
    /// identifier and records that identifier once applied, so renaming it makes an applied
    /// migration look new.
    /// </summary>
    [DbContext(typeof(DivingContext))]
    [Migration("20191015232655_HighSchoolDDs")]
    public class HighSchoolDDs : Migration
    {
        /// <summary>
        /// The columns are added before the version string is rewritten, so by the time the
        /// settings row is marked as build 22 it already has the new columns.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
          // Because the column is non-null, the default of false is what rows already in
          // DivingSettings receive when the column is created.
          migrationBuilder.AddColumn<bool>(
              name: "PreEfCoreDataMigrated",
              table: "DivingSettings",
              nullable: false,
              defaultValue: false);

          // Rows already present get false, which is the same value the seed row declares for this
          // property in BuildTargetModel.
          migrationBuilder.AddColumn<bool>(
              name: "UseHighSchoolDDsByDefault",
              table: "DivingSettings",
              nullable: false,
              defaultValue: false);

          // Every existing event row gets false, so events created before this migration keep
          // behaving as if the flag were off.
          migrationBuilder.AddColumn<bool>(
              name: "UseHighSchoolDDs",
              table: "DivingEvents",
              nullable: false,
              defaultValue: false);

          // Only the row whose Id is 1 is updated, which is the row seeded by HasData in
          // BuildTargetModel. The JSON written here must match the seed value there character for
          // character, or the next model comparison would emit another update of this column.
          migrationBuilder.UpdateData(
              table: "DivingSettings",
              keyColumn: "Id",
              keyValue: 1,
              column: "SettingsVersion",
              value: @"{""Major"":1,""Minor"":1,""Build"":22,""Revision"":0,""MajorRevision"":0,""MinorRevision"":0}");
        }

        /// <summary>
        /// Dropping the three columns discards whatever values were stored in them. If Up is
        /// applied again, every row starts from false.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
          migrationBuilder.DropColumn(
              name: "PreEfCoreDataMigrated",
              table: "DivingSettings");

          migrationBuilder.DropColumn(
              name: "UseHighSchoolDDsByDefault",
              table: "DivingSettings");

          migrationBuilder.DropColumn(
              name: "UseHighSchoolDDs",
              table: "DivingEvents");

          // Restores the version JSON to build 21, one below the build 22 that Up writes, so the
          // settings row again reports the schema it had before this migration.
          migrationBuilder.UpdateData(
              table: "DivingSettings",
              keyColumn: "Id",
              keyValue: 1,
              column: "SettingsVersion",
              value: @"{""Major"":1,""Minor"":1,""Build"":21,""Revision"":0,""MajorRevision"":0,""MinorRevision"":0}");
        }

        /// <summary>
        /// Only EF Core's migration tooling reads this model. Changing it alters what later
        /// migrations are computed against, not the current database.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // This annotation is metadata on the model and creates nothing in the database.
            modelBuilder
                .HasAnnotation("ProductVersion", "2.2.3-servicing-35854");

            // Entities are addressed by full type-name strings rather than CLR types, so this
            // model keeps its shape even if the classes change later.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // The database assigns Id on insert. Seed data is the exception, because
                    // HasData must supply the key explicitly.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("AthleteStatus");

                    // IsRequired makes this string column non-null. String properties without it,
                    // such as Judge names or Team fields, map to nullable columns.
                    b.Property<string>("FamilyName")
                        .IsRequired();

                    b.Property<int>("Gender");

                    b.Property<string>("GivenName")
                        .IsRequired();

                    b.Property<int>("TeamId");

                    b.HasKey("Id");

                    // This index backs the TeamId foreign key declared in the relationship section
                    // further down.
                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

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

                    // Indexes here and on the other foreign key columns match the HasForeignKey
                    // calls below, one index per relationship.
                    b.HasIndex("DiverId");

                    b.ToTable("Dives");
                });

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

                    // Because SynchroAthleteId is a nullable int, the relationship to a second
                    // athlete is optional, and a diver row can exist without one.
                    b.Property<int?>("SynchroAthleteId");

                    b.Property<DateTime>("TimeEntered");

                    b.Property<decimal?>("TotalScore");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("DivingEventId");

                    b.HasIndex("SynchroAthleteId");

                    b.ToTable("Divers");
                });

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

                    // Same column Up adds to DivingEvents. Keeping it here is what lets the next
                    // migration see it as already present.
                    b.Property<bool>("UseHighSchoolDDs");

                    b.HasKey("Id");

                    b.HasIndex("AsstRefereeId");

                    b.HasIndex("DivingMeetId");

                    // A unique index means at most one event can reference a given JudgePattern.
                    // This pairs with the one-to-one WithOne mapping in the relationship section.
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

                    // The property type is nullable, but IsRequired makes the StartDate column
                    // non-null in the database.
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

                    // Because DivingEventId is nullable, a Judge row need not belong to any event.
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

                    // Mirrors the column Up adds to DivingSettings, with false as both the column
                    // default and the seed value.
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

                    // Seeds the single settings row with Id 1. Properties left out of the
                    // anonymous object, such as AccentName, LeaderboardCount and SelectedPrinter,
                    // are stored as null. EF Core compares these values with the previous model to
                    // produce insert or update steps, which is why SettingsVersion here equals the
                    // value Up writes.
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
                            SettingsVersion = "{\"Major\":1,\"Minor\":1,\"Build\":22,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}",
                            ShowDiveDdOnTerminals = true,
                            ShowDiverAffiliationOnTerminals = true,
                            ShowDiverNameOnTerminals = true,
                            ShowJudgesAwardsOnTerminals = true,
                            SystemCount = 1,
                            UseHighSchoolDDsByDefault = false
                        });
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd();

                    b.Property<int>("ChannelNumber");

                    b.Property<bool>("IsDynamicModule");

                    b.Property<int?>("MappedModule");

                    // Foreign key to DivingSettings, wired up in the relationship section. The
                    // index below backs it.
                    b.Property<int>("SwimmingSettingsId");

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMapping");
                });

            // Relationships are declared in a second pass after every entity above, so each
            // referenced type name already exists when HasOne refers to it.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // Cascade means deleting a Team deletes its athletes in the database.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Team", "Team")
                        .WithMany("AthletesDb")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    // Deleting a Diver removes its dives, and through the JudgesAward mapping
                    // below, each dive's awards as well.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Diver", "Diver")
                        .WithMany("DivesDb")
                        .HasForeignKey("DiverId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    // WithMany with no navigation name means Athlete has no collection of its
                    // Diver rows. The link is navigable only from Diver.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("DiversDb")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // No delete behavior is set, so EF Core's default for an optional relationship
                    // applies instead of cascade.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "SynchroAthlete")
                        .WithMany()
                        .HasForeignKey("SynchroAthleteId");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    // Restrict blocks deleting a Judge while any event still points to it as
                    // AsstReferee. The same rule holds for RefereeId below.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "AsstReferee")
                        .WithMany()
                        .HasForeignKey("AsstRefereeId")
                        .OnDelete(DeleteBehavior.Restrict);

                    // Deleting a DivingMeet cascades to its DivingEvents here and to its Teams
                    // further down. From there it reaches divers, dives and awards on one side,
                    // and athletes on the other.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("EventsDb")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // The foreign key sits on DivingEvent, so the event is the dependent side.
                    // Deleting a JudgePattern deletes the event that uses it.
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
                    // Cascade with a nullable key means judges attached to an event go with it,
                    // while judges whose DivingEventId is null are untouched.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("PanelJudges")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    // Each JudgeNumberAndType row belongs to one pattern through JudgeTypes and is
                    // removed with it.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithMany("JudgeTypes")
                        .HasForeignKey("JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    // Awards hang off a Dive through AwardsDb. Deleting a dive removes all its
                    // awards.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Dive", "Dive")
                        .WithMany("AwardsDb")
                        .HasForeignKey("DiveId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    // Teams belong to a meet through the Teams collection and are deleted with it.
                    // The Athlete cascade then removes their athletes.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("Teams")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    // HasOne without a navigation name means ScoreboardMapping has no property
                    // leading back to the settings row. The link exists only through
                    // SwimmingSettingsId, and deleting the settings row removes its mappings.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Settings.DivingSettings")
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
