#pragma warning disable 219, 612, 618
#nullable enable

namespace LanviTia.Gen7.Diving.DataAccess.Migrations
{
    using System;
    using LanviTia.Gen7.Diving.Common.Models;
    using LanviTia.Gen7.Diving.Common.Settings;
    using global::Microsoft.EntityFrameworkCore;
    using global::Microsoft.EntityFrameworkCore.Infrastructure;
    using global::Microsoft.EntityFrameworkCore.Migrations;
    using global::Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    [DbContext(typeof(DataAccess.DivingContext))]
    [Migration("20250806205434_2025Changes2")]
    public class _2025Changes2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "MeetManagementMetadata",
                table: "DivingEvents",
                type: "TEXT",
                nullable: true);
            migrationBuilder.AddColumn<string>(
                name: "MeetManagementId",
                table: "Dives",
                type: "TEXT",
                nullable: true);
            migrationBuilder.AddColumn<bool>(
                name: "IsAlternate",
                table: "Divers",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
            migrationBuilder.AddColumn<bool>(
                name: "IsDisqualified",
                table: "Divers",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(name: "MeetManagementMetadata", table: "DivingEvents");
            migrationBuilder.DropColumn(name: "MeetManagementId", table: "Dives");
            migrationBuilder.DropColumn(name: "IsAlternate", table: "Divers");
            migrationBuilder.DropColumn(name: "IsDisqualified", table: "Divers");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation("ProductVersion", "9.0.8");
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Athlete",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<int>("AthleteStatus").HasColumnType("INTEGER");
                    b.Property<int>("BirthYear").HasColumnType("INTEGER");
                    b.Property<string>("FamilyName").IsRequired().HasColumnType("TEXT");
                    b.Property<int>("Gender").HasColumnType("INTEGER");
                    b.Property<string>("GivenName").IsRequired().HasColumnType("TEXT");
                    b.Property<string>("SchoolYear").HasColumnType("TEXT");
                    b.Property<int>("TeamId").HasColumnType("INTEGER");
                    b.Property<int>("WorldAquaticsId").HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.HasIndex("TeamId");
                    b.ToTable("Athletes");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Dive",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<decimal>("DegreeOfDifficulty").HasColumnType("TEXT");
                    b.Property<string>("DiveNumber").HasColumnType("TEXT");
                    b.Property<string>("DiveNumberB").HasColumnType("TEXT");
                    b.Property<int>("DiveStatus").HasColumnType("INTEGER");
                    b.Property<int>("DiverId").HasColumnType("INTEGER");
                    b.Property<bool>("IsVoluntary").HasColumnType("INTEGER");
                    b.Property<string>("MeetManagementId").HasColumnType("TEXT");
                    b.Property<int>("Order").HasColumnType("INTEGER");
                    b.Property<decimal?>("PanelAverageAward").HasColumnType("TEXT");
                    b.Property<int?>("RankAfterRound").HasColumnType("INTEGER");
                    b.Property<decimal?>("Score").HasColumnType("TEXT");
                    b.Property<decimal?>("SubTotal").HasColumnType("TEXT");
                    b.Property<TimeSpan>("TimeToComplete").HasColumnType("TEXT");
                    b.Property<decimal?>("TotalAfterRound").HasColumnType("TEXT");
                    b.Property<int>("TowerLevel").HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.HasIndex("DiverId");
                    b.ToTable("Dives");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Diver",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<int>("AthleteId").HasColumnType("INTEGER");
                    b.Property<int>("AthleteStatus").HasColumnType("INTEGER");
                    b.Property<int?>("CutAfterRound").HasColumnType("INTEGER");
                    b.Property<int>("DivingEventId").HasColumnType("INTEGER");
                    b.Property<bool>("IsAlternate").HasColumnType("INTEGER");
                    b.Property<bool>("IsCut").HasColumnType("INTEGER");
                    b.Property<bool>("IsDisqualified").HasColumnType("INTEGER");
                    b.Property<string>("MeetManagementId").HasColumnType("TEXT");
                    b.Property<int?>("Order").HasColumnType("INTEGER");
                    b.Property<int?>("OriginalOrder").HasColumnType("INTEGER");
                    b.Property<int>("RecvdOrder").HasColumnType("INTEGER");
                    b.Property<decimal?>("StartingScore").HasColumnType("TEXT");
                    b.Property<int>("SubEventId").HasColumnType("INTEGER");
                    b.Property<int>("SubEventKey").HasColumnType("INTEGER");
                    b.Property<int?>("SynchroAthleteId").HasColumnType("INTEGER");
                    b.Property<DateTime>("TimeEntered").HasColumnType("TEXT");
                    b.Property<decimal?>("TotalScore").HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex("AthleteId");
                    b.HasIndex("DivingEventId");
                    b.HasIndex("SubEventKey");
                    b.HasIndex("SynchroAthleteId");
                    b.ToTable("Divers");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.DivingEvent",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<int?>("AsstRefereeId").HasColumnType("INTEGER");
                    b.Property<string>("CustomAgeGroupString").HasColumnType("TEXT");
                    b.Property<string>("CutDescriptionString").HasColumnType("TEXT");
                    b.Property<int>("DiverOrder").HasColumnType("INTEGER");
                    b.Property<bool>("DiverOrderSet").HasColumnType("INTEGER");
                    b.Property<int>("DivingBoard").HasColumnType("INTEGER");
                    b.Property<int>("DivingEventStatus").HasColumnType("INTEGER");
                    b.Property<int>("DivingMeetId").HasColumnType("INTEGER");
                    b.Property<int>("EventGender").HasColumnType("INTEGER");
                    b.Property<int?>("EventNumber").HasColumnType("INTEGER");
                    b.Property<int>("EventRound").HasColumnType("INTEGER");
                    b.Property<int>("EventType").HasColumnType("INTEGER");
                    b.Property<bool>("FromMeetManagement").HasColumnType("INTEGER");
                    b.Property<bool>("IsSynchro").HasColumnType("INTEGER");
                    b.Property<int>("JudgePatternId").HasColumnType("INTEGER");
                    b.Property<int?>("LowerAge").HasColumnType("INTEGER");
                    b.Property<string>("MeetManagementMetadata").HasColumnType("TEXT");
                    b.Property<int>("NumberOfRounds").HasColumnType("INTEGER");
                    b.Property<string>("PanelARoundsString").HasColumnType("TEXT");
                    b.Property<string>("PanelBRoundsString").HasColumnType("TEXT");
                    b.Property<int?>("RefereeId").HasColumnType("INTEGER");
                    b.Property<DateTime?>("StartTime").HasColumnType("TEXT");
                    b.Property<string>("Tag").HasColumnType("TEXT");
                    b.Property<int?>("UpperAge").HasColumnType("INTEGER");
                    b.Property<bool>("UseHighSchoolDDs").HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.HasIndex("AsstRefereeId");
                    b.HasIndex("DivingMeetId");
                    b.HasIndex("JudgePatternId")
                        .IsUnique();
                    b.HasIndex("RefereeId");
                    b.ToTable("DivingEvents");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.DivingMeet",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<DateTime?>("EndDate").HasColumnType("TEXT");
                    b.Property<string>("Host").HasColumnType("TEXT");
                    b.Property<bool>("IsArchived").HasColumnType("INTEGER");
                    b.Property<string>("Location").HasColumnType("TEXT");
                    b.Property<DateTime>("StartDate").HasColumnType("TEXT");
                    b.Property<string>("Title").IsRequired().HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.ToTable("DivingMeets");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Judge",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<int?>("DivingEventId").HasColumnType("INTEGER");
                    b.Property<string>("FamilyName").HasColumnType("TEXT");
                    b.Property<string>("GivenName").HasColumnType("TEXT");
                    b.Property<int>("Number").HasColumnType("INTEGER");
                    b.Property<string>("Panel").HasColumnType("TEXT");
                    b.Property<string>("Team").HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex("DivingEventId");
                    b.ToTable("Judges");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<int>("JudgePatternId").HasColumnType("INTEGER");
                    b.Property<int>("JudgeType").HasColumnType("INTEGER");
                    b.Property<int>("Number").HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.HasIndex("JudgePatternId");
                    b.ToTable("JudgeNumberAndTypes");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.JudgePattern",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<bool>("IsSynchro").HasColumnType("INTEGER");
                    b.Property<int>("NumberOfJudges").HasColumnType("INTEGER");
                    b.Property<int>("NumberOfScoresCastOut").HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.ToTable("JudgePatterns");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.JudgesAward",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<decimal?>("Award").HasColumnType("TEXT");
                    b.Property<int>("CastOutStatus").HasColumnType("INTEGER");
                    b.Property<int>("DiveId").HasColumnType("INTEGER");
                    b.Property<bool>("IsUsed").HasColumnType("INTEGER");
                    b.Property<int>("JudgeNumber").HasColumnType("INTEGER");
                    b.Property<int>("JudgeType").HasColumnType("INTEGER");
                    b.Property<decimal?>("OriginalAward").HasColumnType("TEXT");
                    b.Property<bool>("TakeAverage").HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.HasIndex("DiveId");
                    b.ToTable("JudgesAwards");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.SubEvent",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<string>("CustomAgeGroupString").HasColumnType("TEXT");
                    b.Property<string>("CutDescriptionString").HasColumnType("TEXT");
                    b.Property<int>("DivingBoard").HasColumnType("INTEGER");
                    b.Property<int>("DivingEventId").HasColumnType("INTEGER");
                    b.Property<int>("EventGender").HasColumnType("INTEGER");
                    b.Property<int>("EventRound").HasColumnType("INTEGER");
                    b.Property<int>("EventType").HasColumnType("INTEGER");
                    b.Property<bool>("IsSynchro").HasColumnType("INTEGER");
                    b.Property<int?>("LowerAge").HasColumnType("INTEGER");
                    b.Property<int>("NumberOfRounds").HasColumnType("INTEGER");
                    b.Property<int>("Order").HasColumnType("INTEGER");
                    b.Property<string>("Tag").HasColumnType("TEXT");
                    b.Property<int?>("UpperAge").HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.HasIndex("DivingEventId");
                    b.ToTable("SubEvents");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Team",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<string>("Abbreviation").HasColumnType("TEXT");
                    b.Property<int>("DivingMeetId").HasColumnType("INTEGER");
                    b.Property<string>("Name").HasColumnType("TEXT");
                    b.HasKey("Id");
                    b.HasIndex("DivingMeetId");
                    b.ToTable("Teams");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Settings.DivingSettings",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<string>("AccentName").HasColumnType("TEXT");
                    b.Property<bool>("AutoSendStartlist").HasColumnType("INTEGER");
                    b.Property<string>("BackupLocation").HasColumnType("TEXT");
                    b.Property<int>("CurrentSystemIdNumber").HasColumnType("INTEGER");
                    b.Property<bool>("EnableAnimations").HasColumnType("INTEGER");
                    b.Property<bool>("EnableAsstReferee").HasColumnType("INTEGER");
                    b.Property<bool>("EnableAutomaticBackup").HasColumnType("INTEGER");
                    b.Property<bool>("EnableJudgesHardware").HasColumnType("INTEGER");
                    b.Property<bool>("EnableMultiSystem").HasColumnType("INTEGER");
                    b.Property<bool>("EnableReferee").HasColumnType("INTEGER");
                    b.Property<bool>("InHoldMode").HasColumnType("INTEGER");
                    b.Property<int?>("LeaderboardCount").HasColumnType("INTEGER");
                    b.Property<int>("LeaderboardNameCasingIndiv").HasColumnType("INTEGER");
                    b.Property<int>("LeaderboardNameCasingSynchro").HasColumnType("INTEGER");
                    b.Property<int>("LeaderboardNameFormatIndiv").HasColumnType("INTEGER");
                    b.Property<int>("LeaderboardNameFormatSynchro").HasColumnType("INTEGER");
                    b.Property<int>("LeaderboardScrollTime").HasColumnType("INTEGER");
                    b.Property<int>("OvertakeBPlace").HasColumnType("INTEGER");
                    b.Property<int>("OvertakeCPlace").HasColumnType("INTEGER");
                    b.Property<int>("PaperSize").HasColumnType("INTEGER");
                    b.Property<bool>("PreEfCoreDataMigrated").HasColumnType("INTEGER");
                    b.Property<bool>("PrintSponsorMessage").HasColumnType("INTEGER");
                    b.Property<int>("ReportNameCasingIndiv").HasColumnType("INTEGER");
                    b.Property<int>("ReportNameCasingSynchro").HasColumnType("INTEGER");
                    b.Property<int>("ReportNameFormatIndiv").HasColumnType("INTEGER");
                    b.Property<int>("ReportNameFormatSynchro").HasColumnType("INTEGER");
                    b.Property<int>("ScoreboardIntensity").HasColumnType("INTEGER");
                    b.Property<int>("ScoreboardNameCasingIndiv").HasColumnType("INTEGER");
                    b.Property<int>("ScoreboardNameCasingSynchro").HasColumnType("INTEGER");
                    b.Property<int>("ScoreboardNameFormatIndiv").HasColumnType("INTEGER");
                    b.Property<int>("ScoreboardNameFormatSynchro").HasColumnType("INTEGER");
                    b.Property<int>("ScreenNameCasingIndiv").HasColumnType("INTEGER");
                    b.Property<int>("ScreenNameCasingSynchro").HasColumnType("INTEGER");
                    b.Property<int>("ScreenNameFormatIndiv").HasColumnType("INTEGER");
                    b.Property<int>("ScreenNameFormatSynchro").HasColumnType("INTEGER");
                    b.Property<bool>("ScrollLeaderboard").HasColumnType("INTEGER");
                    b.Property<string>("SelectedPrinter").HasColumnType("TEXT");
                    b.Property<bool>("ShowDiveDdOnTerminals").HasColumnType("INTEGER");
                    b.Property<bool>("ShowDiverAffiliationOnTerminals").HasColumnType("INTEGER");
                    b.Property<bool>("ShowDiverNameOnTerminals").HasColumnType("INTEGER");
                    b.Property<bool>("ShowJudgesAwardsOnTerminals").HasColumnType("INTEGER");
                    b.Property<int>("SystemCount").HasColumnType("INTEGER");
                    b.Property<string>("ThemeName").HasColumnType("TEXT");
                    b.Property<bool>("UseHighSchoolDDsByDefault").HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.ToTable("DivingSettings");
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
                        }
                    );
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping",
                b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
                    b.Property<int>("ChannelNumber").HasColumnType("INTEGER");
                    b.Property<bool>("IsDynamicModule").HasColumnType("INTEGER");
                    b.Property<int?>("MappedModule").HasColumnType("INTEGER");
                    b.Property<int>("SwimmingSettingsId").HasColumnType("INTEGER");
                    b.HasKey("Id");
                    b.HasIndex("SwimmingSettingsId");
                    b.ToTable("ScoreboardMapping");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Athlete",
                b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Team", "Team")
                        .WithMany("AthletesDb")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation("Team");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Dive",
                b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Diver", "Diver")
                        .WithMany("DivesDb")
                        .HasForeignKey("DiverId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation("Diver");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Diver",
                b =>
                {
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
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.SubEvent", "SubEvent")
                        .WithMany()
                        .HasForeignKey("SubEventKey");
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "SynchroAthlete")
                        .WithMany()
                        .HasForeignKey("SynchroAthleteId");
                    b.Navigation("Athlete");
                    b.Navigation("DivingEvent");
                    b.Navigation("SubEvent");
                    b.Navigation("SynchroAthlete");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.DivingEvent",
                b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "AsstReferee")
                        .WithMany()
                        .HasForeignKey("AsstRefereeId")
                        .OnDelete(DeleteBehavior.SetNull);
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("EventsDb")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithOne()
                        .HasForeignKey(
                            "LanviTia.Gen7.Diving.Common.Models.DivingEvent",
                            "JudgePatternId"
                        )
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "Referee")
                        .WithMany()
                        .HasForeignKey("RefereeId")
                        .OnDelete(DeleteBehavior.SetNull);
                    b.Navigation("AsstReferee");
                    b.Navigation("DivingMeet");
                    b.Navigation("JudgePattern");
                    b.Navigation("Referee");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Judge",
                b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", null)
                        .WithMany("PanelJudges")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType",
                b =>
                {
                    b.HasOne(
                        "LanviTia.Gen7.Diving.Common.Models.JudgePattern",
                        "JudgePattern"
                    )
                        .WithMany("JudgeTypes")
                        .HasForeignKey("JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation("JudgePattern");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.JudgesAward",
                b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Dive", "Dive")
                        .WithMany("AwardsDb")
                        .HasForeignKey("DiveId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation("Dive");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.SubEvent",
                b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("SubEvents")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation("DivingEvent");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Team",
                b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("Teams")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                    b.Navigation("DivingMeet");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping",
                b =>
                {
                    b.HasOne("LanviTia.Gen7.Diving.Common.Settings.DivingSettings", null)
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Dive",
                b =>
                {
                    b.Navigation("AwardsDb");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Diver",
                b =>
                {
                    b.Navigation("DivesDb");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.DivingEvent",
                b =>
                {
                    b.Navigation("DiversDb");

                    b.Navigation("PanelJudges");

                    b.Navigation("SubEvents");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.DivingMeet",
                b =>
                {
                    b.Navigation("EventsDb");

                    b.Navigation("Teams");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.JudgePattern",
                b =>
                {
                    b.Navigation("JudgeTypes");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Models.Team",
                b =>
                {
                    b.Navigation("AthletesDb");
                }
            );
            modelBuilder.Entity(
                "LanviTia.Gen7.Diving.Common.Settings.DivingSettings",
                b =>
                {
                    b.Navigation("ScoreboardMappings");
                }
            );
        }
    }
}
