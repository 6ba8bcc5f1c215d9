using System;
using LanviTia.Gen7.Swimming.DataAccess;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations.Swimming
{
    [DbContext(typeof(SwimmingContext))]
    [Migration("20250929180407_v2025.0_Migration")]
    partial class v20250_Migration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder.HasAnnotation("ProductVersion", "5.0.17");

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", b =>
                {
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

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("AthleteId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("AthleteStatus")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("BackupATime")
                        .HasColumnName("BackupATimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("BackupBTime")
                        .HasColumnName("BackupBTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("BackupCTime")
                        .HasColumnName("BackupCTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CalculatedBackupTime")
                        .HasColumnName("CalculatedBackupTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("CalculatedWatchTime")
                        .HasColumnName("CalculatedWatchTimeTicks")
                        .HasColumnType("INTEGER");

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

                    b.Property<long?>("OfficialFinishTime")
                        .HasColumnName("OfficialFinishTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalBackupATime")
                        .HasColumnName("OriginalBackupATimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalBackupBTime")
                        .HasColumnName("OriginalBackupBTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalBackupCTime")
                        .HasColumnName("OriginalBackupCTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalOfficialFinishTime")
                        .HasColumnName("OriginalOfficialFinishTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalStartReaction")
                        .HasColumnName("OriginalStartReactionTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PlaceInEvent")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PlaceInHeatNumber")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("PointsScored")
                        .HasColumnType("TEXT");

                    b.Property<long?>("StartReaction")
                        .HasColumnName("StartReactionTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SwimHeatId")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("WatchATime")
                        .HasColumnName("WatchATimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("WatchBTime")
                        .HasColumnName("WatchBTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("WatchCTime")
                        .HasColumnName("WatchCTimeTicks")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AthleteId");

                    b.HasIndex("SwimHeatId");

                    b.ToTable("Lanes");
                });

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
                        .HasColumnName("TimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UsedForScoreboard")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SwimEventId");

                    b.ToTable("RecordTimes");
                });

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

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SplitTime", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long?>("BackupATime")
                        .HasColumnName("BackupATimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("BackupBTime")
                        .HasColumnName("BackupBTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("BackupCTime")
                        .HasColumnName("BackupCTimeTicks")
                        .HasColumnType("INTEGER");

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

                    b.Property<int?>("LaneId")
                        .IsRequired()
                        .HasColumnType("INTEGER");

                    b.Property<int>("Length")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalBackupATime")
                        .HasColumnName("OriginalBackupATimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalBackupBTime")
                        .HasColumnName("OriginalBackupBTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalBackupCTime")
                        .HasColumnName("OriginalBackupCTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalPadTime")
                        .HasColumnName("OriginalPadTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("OriginalRelayTime")
                        .HasColumnName("OriginalRelayTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("PadTime")
                        .HasColumnName("PadTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PreviousSplitId")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RelayTime")
                        .HasColumnName("RelayTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("SplitAddTime")
                        .HasColumnType("TEXT");

                    b.Property<long?>("SubtractiveTime")
                        .HasColumnName("SubtractiveTimeTicks")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("LaneId");

                    b.HasIndex("PreviousSplitId");

                    b.ToTable("SplitTimes");
                });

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

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("CustomAgeGroupString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomGender")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomRound")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomStroke")
                        .HasColumnType("TEXT");

                    b.Property<int>("Distance")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventNumber")
                        .HasColumnType("INTEGER");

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

                    b.HasKey("Id");

                    b.HasIndex("NextSegmentEventId");

                    b.HasIndex("PreviousNextSegmentEventId");

                    b.HasIndex("SessionId");

                    b.ToTable("SwimEvents");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("BackupComparisonInterval")
                        .HasColumnName("BackupComparisonIntervalTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BackupTimeAdjustment")
                        .HasColumnName("BackupTimeAdjustmentTicks")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CustomAgeGroupString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomGender")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomRound")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CustomStroke")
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

                    b.Property<int?>("PerformanceMetricsId")
                        .IsRequired()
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

                    b.HasIndex("PerformanceMetricsId")
                        .IsUnique();

                    b.HasIndex("SwimEventId");

                    b.ToTable("SwimHeats");
                });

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
                        .HasColumnName("BackupButtonAdjustmentTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BackupComparisonInterval")
                        .HasColumnName("BackupComparisonIntervalTicks")
                        .HasColumnType("INTEGER");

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
                        .HasColumnName("FarEndPadDelayTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FarEndPrimaryFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FarEndRelayJudgingDevice")
                        .HasColumnType("INTEGER");

                    b.Property<int>("FirstLane")
                        .HasColumnType("INTEGER");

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

                    b.Property<int>("NearEndLaneMapping")
                        .HasColumnName("LaneMapping")
                        .HasColumnType("INTEGER");

                    b.Property<long>("NearEndPadDelay")
                        .HasColumnName("NearEndPadDelayTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NearEndPrimaryFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NearEndRelayJudgingDevice")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OddLengthRaceStartEnd")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("OnlyUseBackstrokeStartReactionForBackstrokeEvents")
                        .HasColumnType("INTEGER");

                    b.Property<long>("PadDelayAtStart")
                        .HasColumnName("PadDelayAtStartTicks")
                        .HasColumnType("INTEGER");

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
                        .HasColumnName("RelayJudgingIntervalTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardDisplayForDq")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(3);

                    b.Property<int>("ScoreboardDisplayForMissedFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardIntensity")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ScoreboardPhasingEnabled")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ScoreboardPhasingTime")
                        .HasColumnName("ScoreboardPhasingTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ScoreboardSingleLineIncludePlaceOrder")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ScoreboardSingleLineModuleListString")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<int>("ScoreboardSingleLineStepCount")
                        .HasColumnType("INTEGER");

                    b.Property<long>("ScoreboardSingleLineStepTime")
                        .HasColumnName("ScoreboardSingleLineStepTimeTicks")
                        .HasColumnType("INTEGER");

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

                    b.Property<long>("SplitDisplayTime1")
                        .HasColumnName("SplitDisplayTimeTicks1")
                        .HasColumnType("INTEGER");

                    b.Property<long>("SplitDisplayTime2")
                        .HasColumnName("SplitDisplayTimeTicks2")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TimingResolution")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Use24HourClock")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseChampionshipSeedingForMmData")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SessionId")
                        .IsUnique();

                    b.ToTable("SessionSpecificSettings");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("AllowPerLaneDistanceSetting")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ArchLightOnDuringRaces")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(true);

                    b.Property<bool>("AutomaticallyAdjustLaneMalfunction")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BackupButtonAdjustment")
                        .HasColumnName("BackupButtonAdjustmentTicks")
                        .HasColumnType("INTEGER");

                    b.Property<long>("BackupComparisonInterval")
                        .HasColumnName("BackupComparisonIntervalTicks")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("BeeperVolume")
                        .HasColumnType("INTEGER");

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

                    b.Property<long>("DefaultScoreboardPhasingTime")
                        .HasColumnName("DefaultDefaultScoreboardPhasingTimeTicks")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DefaultScoreboardSingleLineIncludePlaceOrder")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DefaultScoreboardSingleLineModuleListString")
                        .HasColumnType("TEXT");

                    b.Property<int>("DefaultScoreboardSingleLineStepCount")
                        .HasColumnType("INTEGER");

                    b.Property<long>("DefaultScoreboardSingleLineStepTime")
                        .HasColumnName("DefaultScoreboardSingleLineStepTimeTicks")
                        .HasColumnType("INTEGER");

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

                    b.Property<int>("FarEndCableHarnessEnd")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(2);

                    b.Property<int?>("FarEndCableHarnessPool")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(1);

                    b.Property<long>("FarEndPadDelay")
                        .HasColumnName("FarEndPadDelayTicks")
                        .HasColumnType("INTEGER");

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
                        .HasColumnName("NearEndPadDelayTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NearEndPrimaryFinish")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NearEndRelayJudgingDevice")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OddLengthRaceStartEnd")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("OnlyUseBackstrokeStartReactionForBackstrokeEvents")
                        .HasColumnType("INTEGER");

                    b.Property<long>("PadDelayAtStart")
                        .HasColumnName("PadDelayAtStartTicks")
                        .HasColumnType("INTEGER");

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
                        .HasColumnName("RelayJudgingIntervalTicks")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardDisplayForDq")
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(3);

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
                        .HasColumnName("SplitDisplayTimeTicks1")
                        .HasColumnType("INTEGER");

                    b.Property<long>("SplitDisplayTime2")
                        .HasColumnName("SplitDisplayTimeTicks2")
                        .HasColumnType("INTEGER");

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

                    b.Property<bool>("UseChampionshipSeedingForMmData")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("WirelessChannel")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("WirelessPan")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("WirelessPrimaryPool")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("SwimmingSettings");
                });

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
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", "SwimHeat")
                        .WithMany("Lanes")
                        .HasForeignKey("SwimHeatId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Athlete");

                    b.Navigation("SwimHeat");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTag", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("RecordTags")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SwimMeet");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.RecordTime", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", "SwimEvent")
                        .WithMany("RecordTimes")
                        .HasForeignKey("SwimEventId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SwimEvent");
                });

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

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Sessions")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SwimMeet");
                });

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

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", null)
                        .WithMany("StartLists")
                        .HasForeignKey("SessionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartListLane", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", null)
                        .WithMany("Lanes")
                        .HasForeignKey("StartListId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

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

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", "SwimMeet")
                        .WithMany("Teams")
                        .HasForeignKey("SwimMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("SwimMeet");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.PerCourseLaneMapping", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", null)
                        .WithMany("PerCourseLaneMappings")
                        .HasForeignKey("SessionSpecificSettingsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.ScoreboardMapping", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", null)
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificScoreboardMapping", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", null)
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SessionSpecificSettingsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", "Session")
                        .WithOne("Settings")
                        .HasForeignKey("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", "SessionId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Session");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane", b =>
                {
                    b.Navigation("RelayAthletes");

                    b.Navigation("SplitTimes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PerformanceMetrics", b =>
                {
                    b.Navigation("SwimHeat");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Session", b =>
                {
                    b.Navigation("Events");

                    b.Navigation("Settings");

                    b.Navigation("StartLists");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.StartList", b =>
                {
                    b.Navigation("Lanes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimEvent", b =>
                {
                    b.Navigation("Heats");

                    b.Navigation("RecordTimes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimHeat", b =>
                {
                    b.Navigation("Lanes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.SwimMeet", b =>
                {
                    b.Navigation("RecordTags");

                    b.Navigation("Sessions");

                    b.Navigation("Teams");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.Team", b =>
                {
                    b.Navigation("Athletes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SessionSpecificSettings", b =>
                {
                    b.Navigation("PerCourseLaneMappings");

                    b.Navigation("ScoreboardMappings");
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.Settings.SwimmingSettings", b =>
                {
                    b.Navigation("ScoreboardMappings");
                });
        }
    }
}
