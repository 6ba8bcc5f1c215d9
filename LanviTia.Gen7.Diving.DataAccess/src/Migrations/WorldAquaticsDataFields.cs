/*
 * Changes the diving database schema between two states. Up adds non-null integer BirthYear and
 * WorldAquaticsId columns to Athletes and rewrites the version string stored in the settings row.
 * Down drops both columns and writes the previous version string back. The two methods mirror each
 * other step for step, so Up followed by Down restores the Athletes table shape and the stored
 * version, but any values written to the new columns are lost. BuildTargetModel touches no
 * database: it describes every entity, key, index, relationship and seeded row as the model stands
 * once Up has run, and EF Core uses that description as this migration's target model.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using LanviTia.Gen7.Diving.DataAccess;

namespace LanviTia.Gen7.Diving.DataAccess.Migrations;

[DbContext(typeof(DivingContext))]
[Migration("20231027155421_WorldAquaticsDataFields")]
public class WorldAquaticsDataFields : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Because the column is non-null, every existing Athletes row needs a value when it is
        // added. The default of 0 fills them, so code reading BirthYear sees 0 for athletes stored
        // before this migration until they are updated.
        migrationBuilder.AddColumn<int>(
            name: "BirthYear",
            table: "Athletes",
            nullable: false,
            defaultValue: 0);

        // Existing rows get WorldAquaticsId 0 in the same way as BirthYear. Since this model puts
        // no unique index on the column, many athletes can share the value 0.
        migrationBuilder.AddColumn<int>(
            name: "WorldAquaticsId",
            table: "Athletes",
            nullable: false,
            defaultValue: 0);

        // Only the row whose Id is 1 is updated, the same key the HasData seed below uses. Its
        // SettingsVersion becomes a JSON object holding the properties of a System.Version with
        // Major 1, Minor 3 and Build 6, matching the seed value in BuildTargetModel.
        migrationBuilder.UpdateData(table: "DivingSettings",
            keyColumn: "Id",
            keyValue: 1,
            column: "SettingsVersion",
            value: "{\"Major\":1,\"Minor\":3,\"Build\":6,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the column discards every BirthYear stored since Up ran. Running Up again
        // brings the column back with only the default 0.
        migrationBuilder.DropColumn(
            name: "BirthYear",
            table: "Athletes");

        migrationBuilder.DropColumn(
            name: "WorldAquaticsId",
            table: "Athletes");

        // Restores row 1 to the 1.2.3 version string, undoing the update in Up. The seed in
        // BuildTargetModel still shows 1.3.6 because it describes the state after Up, not after
        // Down.
        migrationBuilder.UpdateData(table: "DivingSettings",
            keyColumn: "Id",
            keyValue: 1,
            column: "SettingsVersion",
            value: "{\"Major\":1,\"Minor\":2,\"Build\":3,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}");
    }

    /// <inheritdoc />
    protected override void BuildTargetModel(ModelBuilder modelBuilder)
    {
        // Records the EF Core version the model description was built with; it is metadata only
        // and creates nothing in the database.
        modelBuilder
            .HasAnnotation("ProductVersion", "2.2.3-servicing-35854");

        // Entities are named by full type name as strings, so this description does not bind to
        // the model classes. After Id, properties are listed in name order. A nullable CLR type
        // such as int? or decimal? marks a column that allows null.
        modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
            {
                // Every entity in this model has an int Id that the database generates on insert,
                // so new rows are added with it left unset.
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd();

                b.Property<int>("AthleteStatus");

                // BirthYear and WorldAquaticsId are the two properties Up adds. They are plain
                // int, matching the non-null columns created there.
                b.Property<int>("BirthYear");

                // IsRequired makes the string column non-null. String properties without it, such
                // as DiveNumber on Dive, allow null.
                b.Property<string>("FamilyName")
                    .IsRequired();

                b.Property<int>("Gender");

                b.Property<string>("GivenName")
                    .IsRequired();

                b.Property<int>("TeamId");

                b.Property<int>("WorldAquaticsId");

                b.HasKey("Id");

                // Index on the foreign key of the Athlete-to-Team relationship configured in the
                // second half of this method.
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

                // These decimals and RankAfterRound are nullable, so a Dive row can be stored with
                // no PanelAverageAward, Score, SubTotal, TotalAfterRound or rank.
                // DegreeOfDifficulty, by contrast, always needs a value.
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

                // Unlike AthleteId, SynchroAthleteId is nullable, so a Diver may reference a
                // second athlete or none. Both keys point to Athletes, as the relationships below
                // show.
                b.Property<int?>("SynchroAthleteId");

                // TimeEntered is a non-null DateTime, so every Diver row carries a value here.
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

                // The unique index means no two events can share one JudgePattern row. It backs
                // the one-to-one relationship set up below with WithOne.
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

                // The column rejects null even though the property type is DateTime?, so a meet
                // must have StartDate set before it can be saved.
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

                // DivingEventId is nullable, so a Judge can exist without belonging to an event.
                // This key fills the event's PanelJudges collection configured below.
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

                // NumberOfJudges and NumberOfScoresCastOut are plain non-null ints, so every
                // pattern row stores both counts.
                b.Property<int>("NumberOfJudges");

                b.Property<int>("NumberOfScoresCastOut");

                b.HasKey("Id");

                b.ToTable("JudgePatterns");
            });

        modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
            {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd();

                // Award and OriginalAward are both nullable, so an award row can exist before
                // either value is stored.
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

                // Seeds a single row with Id 1. Properties left out of the anonymous object, such
                // as ThemeName, AccentName, BackupLocation and LeaderboardCount, are null in the
                // seed. The SettingsVersion here equals the value Up writes to row 1, so the
                // seeded data this model describes and the stored row agree after Up runs.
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
                        SelectedPrinter = "default",
                        SettingsVersion = "{\"Major\":1,\"Minor\":3,\"Build\":6,\"Revision\":0,\"MajorRevision\":0,\"MinorRevision\":0}",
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

                // SwimmingSettingsId is the foreign key to DivingSettings, as the last
                // relationship in this method shows. Use the name as it stands in queries and
                // mappings.
                b.Property<int>("SwimmingSettingsId");

                b.HasKey("Id");

                b.HasIndex("SwimmingSettingsId");

                b.ToTable("ScoreboardMapping");
            });

        // Relationships are configured in a second pass over the same entity types. Each block
        // adds to the entity described earlier rather than replacing it. Here, deleting a Team
        // deletes all of its Athletes.
        modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
            {
                b.HasOne("LanviTia.Gen7.Diving.Common.Models.Team", "Team")
                    .WithMany("AthletesDb")
                    .HasForeignKey("TeamId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

        // Deleting a Diver deletes its Dives. Through the JudgesAward relationship further down,
        // each deleted Dive's awards go as well.
        modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
            {
                b.HasOne("LanviTia.Gen7.Diving.Common.Models.Diver", "Diver")
                    .WithMany("DivesDb")
                    .HasForeignKey("DiverId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

        modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
            {
                // Both Athlete relationships use WithMany() with no collection on Athlete. Only
                // this one cascades: deleting an athlete removes every Diver that references it
                // through AthleteId, along with their dives and awards.
                b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "Athlete")
                    .WithMany()
                    .HasForeignKey("AthleteId")
                    .OnDelete(DeleteBehavior.Cascade);

                b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                    .WithMany("DiversDb")
                    .HasForeignKey("DivingEventId")
                    .OnDelete(DeleteBehavior.Cascade);

                // This optional relationship gives no OnDelete, so EF Core's default for an
                // optional foreign key applies. Deleting the athlete does not cascade to a Diver
                // that references it only as SynchroAthlete.
                b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "SynchroAthlete")
                    .WithMany()
                    .HasForeignKey("SynchroAthleteId");
            });

        modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
            {
                b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "AsstReferee")
                    .WithMany()
                    .HasForeignKey("AsstRefereeId")
                    .OnDelete(DeleteBehavior.SetNull);

                // Deleting a meet removes its events. With the other cascades, it also removes its
                // teams, their athletes, every diver of those events or athletes, their dives and
                // the judges' awards on them. For example, one meet with one team of two athletes,
                // each entered once with six dives, loses 2 Divers, 12 Dives and all awards on
                // those dives.
                b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                    .WithMany("EventsDb")
                    .HasForeignKey("DivingMeetId")
                    .OnDelete(DeleteBehavior.Cascade);

                // DivingEvent is the dependent side because the key sits on it. Deleting a
                // JudgePattern deletes the event that uses it, while deleting an event leaves its
                // pattern row in place, so a meet deletion does not remove patterns.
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
                // Judge has no navigation back to its event; the event reaches its judges through
                // PanelJudges. Deleting an event deletes those judges.
                b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent")
                    .WithMany("PanelJudges")
                    .HasForeignKey("DivingEventId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

        modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
            {
                // Deleting a JudgePattern deletes its JudgeNumberAndTypes rows. It also deletes
                // the one DivingEvent tied to the pattern through the relationship above.
                b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                    .WithMany("JudgeTypes")
                    .HasForeignKey("JudgePatternId")
                    .OnDelete(DeleteBehavior.Cascade);
            });

        modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
            {
                // Cascade from Dive is the last step of the chain: every JudgesAward row belongs
                // to exactly one Dive, since DiveId is non-null.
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
                // Deleting the settings row deletes its scoreboard mappings. ScoreboardMapping has
                // no navigation back, so the row is reached only through the ScoreboardMappings
                // collection on DivingSettings.
                b.HasOne("LanviTia.Gen7.Diving.Common.Settings.DivingSettings")
                    .WithMany("ScoreboardMappings")
                    .HasForeignKey("SwimmingSettingsId")
                    .OnDelete(DeleteBehavior.Cascade);
            });
    }
}
