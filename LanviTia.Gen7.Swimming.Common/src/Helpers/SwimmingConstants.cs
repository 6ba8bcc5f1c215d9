/*
 * Gathers the swimming product's shared constants and small helpers in one static class. These
 * cover identifiers, ports, scoreboard channel numbers, device product-type lists, version bounds,
 * ADC-based conversions, per-course race number ranges and a factory for default settings. Device
 * lists live in private arrays and are handed out through properties that wrap them in a new
 * ReadOnlyCollection on each access. BaseDirectory is the only settable path and must be assigned
 * before ProgramDataDirectory is read. The two race number methods work as a pair and accept the
 * same course ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Common.Settings;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static class SwimmingConstants
    {
        public const int MaxRaceDistance = 100000;
        public const string ProductNameForUpdates = "Gen7Swimming";
        public const string ZeroConfServiceName = "Gen7 Swimming Server";
        /// <summary>
        /// The value is in the DNS-SD "_name._tcp" service type form.
        /// </summary>
        public const string ZeroConfServiceRegType = "_welvanixGen7Swim._tcp";
        public const string UpdatesFolder = "Updates";
        public const string SwimmingDbName = "Gen7Swimming";
        public const string PaceClockDbName = "Gen7PaceClock";
        public const string MeetManagementDbName = "Gen7MeetManagement";
        public const string SwimmingUniqueId = "63F48BA5-8580-492A-BB1A-CDA38FACAFB3";
        public const string PaceClockUniqueId = "6afc23cb-8905-4fcd-a6dd-17f3d3db57ca";
        /// <summary>
        /// The named channels after the base lane channel use 13 through 24, one number each.
        /// </summary>
        public const int ScbdBaseLaneChannel = 1;
        public const int ScbdLengthsRecordChannel = 13;
        public const int ScbdEventHeatChannel = 14;
        public const int ScbdHomeGuest1Guest2 = 15;
        public const int ScbdPlacePickChannel = 16;
        public const int ScbdSingleLine = 17;
        public const int ScbdLane1ScoresOnResetChannel = 18;
        public const int ScbdLane1EventHeatOnReset = 19;
        public const int ScbdFourScores = 20;
        public const int ScbdHomeGuest1 = 21;
        public const int ScbdGuest2Guest3 = 22;
        public const int ScbdTimeOfDay = 23;
        public const int ScbdTvChannel = 24;
        /// <summary>
        /// Module numbers are counted apart from the channel constants above, even where values
        /// coincide: 13 is both a channel and a module here.
        /// </summary>
        public const int ScbdDefaultEventHeatModule = 12;
        public const int ScbdDefaultHomeGuest1Guest2Module = 13;
        public const int RestPort = 7101;
        public const int UdpNamesPort = 60287;
        public const int MaxScoreboardModule = 31;

        /// <summary>
        /// Feature key strings are grouped in a nested class so they read as
        /// SwimmingConstants.ScoreboardLicensedFeatures.Name; each value is a distinct key text.
        /// </summary>
        public static class ScoreboardLicensedFeatures
        {
            public const string DakOutputRtd = "SCBD_OUTPUT_DAK_RTD";
            public const string WelvanixRealTime = "SCBD_OUTPUT_WELVANIX_REALTIME";
            public const string WelvanixIh232 = "SCBD_OUTPUT_WELVANIX_IH232";
            public const string DelayedRealTime = "SCBD_OUTPUT_DELAYED_REALTIME";
            public const string OmegaGalactica = "SCBD_OUTPUT_OMEGA";
            public const string WelvanixLegacyOn485 = "SCBD_OUTPUT_LEGACY485";
        }

        /// <summary>
        /// Backing field for BaseDirectory; it stays null until first assigned.
        /// </summary>
        private static string _baseDirectory;

        public static string BaseDirectory
        {
            get
            {
                return _baseDirectory;
            }
            set
            {
                // The property is write-once: a value is stored only while the current one is
                // null, empty or whitespace. The first non-blank assignment sticks, and later ones
                // are dropped without error.
                if (string.IsNullOrWhiteSpace(_baseDirectory))
                {
                    _baseDirectory = value;
                }
            }
        }

        /// <summary>
        /// Each access wraps the private array in a fresh ReadOnlyCollection, a view rather than a
        /// copy, so callers cannot write to the shared array through it; every device list property
        /// here follows this pattern.
        /// </summary>
        public static IReadOnlyList<ushort> CanBusUpdatableDevices => new ReadOnlyCollection<ushort>(CanBusUpdatableDevicesInternal);

        public static IReadOnlyList<ushort> ConnectNodeDeviceTypes => new ReadOnlyCollection<ushort>(ConnectNodeDeviceTypesInternal);
        
        public static string FormattedVersion
        {
            get
            {
                // If Version.ToString() gives "1.9.0", the result is "1.9". Only one ".0" is
                // removed, so "1.0.0" gives "1.0", and "1.9.10" is unchanged because it does not
                // end with ".0".
                string result = Version.ToString();

                if (result.EndsWith(".0"))
                {
                    return result.Substring(0, result.Length - 2);
                }

                return result;
            }
        }

        public static IReadOnlyList<ushort> JustLegacyBackplaneUpdateableDevices => new ReadOnlyCollection<ushort>(JustLegacyBackplaneUpdateableDevicesInternal);

        public static IReadOnlyList<ushort> LaneHarnessDeviceTypes => new ReadOnlyCollection<ushort>(LaneHarnessDeviceTypesInternal);

        public static IReadOnlyList<ushort> LegacyBackplaneUpdateableDevices => new ReadOnlyCollection<ushort>(LegacyBackplaneUpdateableDevicesInternal);

        /// <summary>
        /// Whether the server in question is running the new card kernel or not
        /// </summary>
        /// <remarks>Because of project dependencies, and limitations on static type configuration at the class library level, we
        /// simply use a static bool that is set when the server is running a new card kernel (upon a response to which backplanes are present).
        /// The server needs to set/reset this property on a lane change so that a new Options class can be deserialized.</remarks>
        public static bool NewKernelOnServer { get; set; }

        public static IReadOnlyList<ushort> PowerControllerFirmwareUpdatableDevices => new ReadOnlyCollection<ushort>(PowerControllerUpdatableDevices);

        /// <summary>
        /// Path.Combine throws ArgumentNullException while BaseDirectory is still null, so
        /// BaseDirectory must be set first; the result is BaseDirectory with LanviTia and
        /// Gen7.Swimming appended as subfolders.
        /// </summary>
        public static string ProgramDataDirectory => Path.Combine(BaseDirectory, "LanviTia", "Gen7.Swimming");

        public static IReadOnlyList<ushort> ScoreboardControllerFirmwareUpdatableDevices => new ReadOnlyCollection<ushort>(ScoreboardUpdatableDevices);

        public static IReadOnlyList<ushort> ScoreboardNodeFirmwareUpdatableDevices => new ReadOnlyCollection<ushort>(ScoreboardNodeDevices);

        public static SemanticVersion SemanticVersion
        {
            get
            {
                // It is rebuilt on each read from the entry assembly's file ProductVersion, so it
                // reflects the running application, whereas Version below reflects this library's
                // assembly. A missing ProductVersion becomes an empty string.
                return new SemanticVersion(FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion ?? string.Empty);
            }
        }

        public static IReadOnlyList<ushort> StartNodeDeviceTypes => new ReadOnlyCollection<ushort>(StartNodeDeviceTypesInternal);

        public static IReadOnlyList<ushort> TimerNodeDeviceTypes => new ReadOnlyCollection<ushort>(TimerNodeDeviceTypesInternal);

        public static IReadOnlyList<ushort> TimingControllerFirmwareUpdatableDevices => new ReadOnlyCollection<ushort>(TimingUpdatableDevicesInternal);

        /// <summary>
        /// This multiplier is the effective resistor configuration
        /// </summary>
        /// <remarks>This is related to the resistor network between the chip and the thermistor</remarks>
#pragma warning disable CA1805 // Do not initialize unnecessarily
        public const decimal ResistorNetworkMultiplier = 4.7m;
#pragma warning restore CA1805 // Do not initialize unnecessarily

        /// <summary>
        /// The first 14 entries of TimingUpdatableDevicesInternal repeat this list in the same
        /// order; the arrays are separate, so a device added here has to be added there too.
        /// </summary>
        private static readonly ushort[] CanBusUpdatableDevicesInternal = new ushort[]
        {
            (ushort)ProductTypeGen7.TitaniumDeckplate,
            (ushort)ProductTypeGen7.QuickConnectHub,
            (ushort)ProductTypeGen7.StartWallPlate,
            (ushort)ProductTypeGen7.StartDeckPlate,
            (ushort)ProductTypeGen7.LaneHarnessPrimaryLow,
            (ushort)ProductTypeGen7.LaneHarnessPrimaryHigh,
            (ushort)ProductTypeGen7.LaneHarnessBackupLow,
            (ushort)ProductTypeGen7.LaneHarnessBackupHigh,
            (ushort)ProductTypeGen7.QuickConnectWallPlate,
            (ushort)ProductTypeGen7.QuickConnectDeckPlate,
            (ushort)ProductTypeGen7.TimerWallPlate,
            (ushort)ProductTypeGen7.TimerDeckPlate,
            (ushort)ProductTypeGen7.BulkheadWallPlate,
            (ushort)ProductTypeGen7.BulkheadDeckPlate
        };

        public static readonly SemanticVersion MaxScoreboardControllerVersion = new SemanticVersion(1, 9, 0);

        public static readonly SemanticVersion MinScoreboardControllerVersion = new SemanticVersion(1, 8, 9);

        // Currently this is closed endpoint max version
        public static readonly SemanticVersion MaxTimingControllerVersion = new SemanticVersion(1, 6, 0);

        public static readonly SemanticVersion MinTimingControllerVersion = new SemanticVersion(1, 5, 5);

        public static readonly SemanticVersion Version = new SemanticVersion(typeof(SwimmingConstants).GetTypeInfo().Assembly.GetName().Version.ToString(3) ?? string.Empty);

        /// <summary>
        /// A superset of the CAN bus list plus the legacy backplane types and the timing controller.
        /// </summary>
        private static readonly ushort[] TimingUpdatableDevicesInternal = new ushort[]
        {
            (ushort)ProductTypeGen7.TitaniumDeckplate,
            (ushort)ProductTypeGen7.QuickConnectHub,
            (ushort)ProductTypeGen7.StartWallPlate,
            (ushort)ProductTypeGen7.StartDeckPlate,
            (ushort)ProductTypeGen7.LaneHarnessPrimaryLow,
            (ushort)ProductTypeGen7.LaneHarnessPrimaryHigh,
            (ushort)ProductTypeGen7.LaneHarnessBackupLow,
            (ushort)ProductTypeGen7.LaneHarnessBackupHigh,
            (ushort)ProductTypeGen7.QuickConnectWallPlate,
            (ushort)ProductTypeGen7.QuickConnectDeckPlate,
            (ushort)ProductTypeGen7.TimerWallPlate,
            (ushort)ProductTypeGen7.TimerDeckPlate,
            (ushort)ProductTypeGen7.BulkheadWallPlate,
            (ushort)ProductTypeGen7.BulkheadDeckPlate,
            (ushort)ProductTypeGen7.TimerSweepLed,
            (ushort)ProductTypeGen7.LegacyBackplane,
            (ushort)ProductTypeGen7.LegacyBackplaneA,
            (ushort)ProductTypeGen7.LegacyBackplaneB,
            (ushort)ProductTypeGen7.LegacyBackplaneC,
            (ushort)ProductTypeGen7.LegacyBackplaneD,
            (ushort)ProductTypeGen7.LegacyBackplaneE,
            (ushort)ProductTypeGen7.TimingController
        };

        /// <summary>
        /// The same seven entries, in the same order, make up the tail of
        /// TimingUpdatableDevicesInternal before TimingController.
        /// </summary>
        private static readonly ushort[] LegacyBackplaneUpdateableDevicesInternal = new ushort[]
        {
            (ushort)ProductTypeGen7.TimerSweepLed,
            (ushort)ProductTypeGen7.LegacyBackplane,
            (ushort)ProductTypeGen7.LegacyBackplaneA,
            (ushort)ProductTypeGen7.LegacyBackplaneB,
            (ushort)ProductTypeGen7.LegacyBackplaneC,
            (ushort)ProductTypeGen7.LegacyBackplaneD,
            (ushort)ProductTypeGen7.LegacyBackplaneE
        };

        /// <summary>
        /// The legacy backplane list without the timer sweep LED.
        /// </summary>
        private static readonly ushort[] JustLegacyBackplaneUpdateableDevicesInternal = new ushort[]
        {
            (ushort)ProductTypeGen7.LegacyBackplane,
            (ushort)ProductTypeGen7.LegacyBackplaneA,
            (ushort)ProductTypeGen7.LegacyBackplaneB,
            (ushort)ProductTypeGen7.LegacyBackplaneC,
            (ushort)ProductTypeGen7.LegacyBackplaneD,
            (ushort)ProductTypeGen7.LegacyBackplaneE
        };

        /// <summary>
        /// This list overlaps TimerNodeDeviceTypesInternal: the two timer plates are in both, so
        /// one device type can match more than one node list.
        /// </summary>
        private static readonly ushort[] ConnectNodeDeviceTypesInternal = new ushort[]
        {
            (ushort)ProductTypeGen7.QuickConnectWallPlate,
            (ushort)ProductTypeGen7.QuickConnectDeckPlate,
            (ushort)ProductTypeGen7.TimerWallPlate,
            (ushort)ProductTypeGen7.TimerDeckPlate,
            (ushort)ProductTypeGen7.BulkheadWallPlate,
            (ushort)ProductTypeGen7.BulkheadDeckPlate
        };

        private static readonly ushort[] StartNodeDeviceTypesInternal = new ushort[]
        {
            (ushort)ProductTypeGen7.StartDeckPlate,
            (ushort)ProductTypeGen7.StartWallPlate
        };

        private static readonly ushort[] TimerNodeDeviceTypesInternal = new ushort[]
        {
            (ushort)ProductTypeGen7.TimerWallPlate,
            (ushort)ProductTypeGen7.TimerDeckPlate
        };

        /// <summary>
        /// All four harness variants, which also appear in the CAN bus and timing lists.
        /// </summary>
        private static readonly ushort[] LaneHarnessDeviceTypesInternal = new ushort[]
        {
            (ushort)ProductTypeGen7.LaneHarnessPrimaryLow,
            (ushort)ProductTypeGen7.LaneHarnessPrimaryHigh,
            (ushort)ProductTypeGen7.LaneHarnessBackupLow,
            (ushort)ProductTypeGen7.LaneHarnessBackupHigh
        };

        /// <summary>
        /// A one-element array, returned through its property as an IReadOnlyList like the longer
        /// lists.
        /// </summary>
        private static readonly ushort[] ScoreboardUpdatableDevices = new ushort[]
        {
            (ushort)ProductTypeGen7.ScoreboardController
        };
        private static readonly ushort[] ScoreboardNodeDevices = new ushort[]
        {
            (ushort)ProductTypeGen7.ScoreboardWallPlate,
            (ushort)ProductTypeGen7.ScoreboardDeckPlate
        };

        private static readonly ushort[] PowerControllerUpdatableDevices = new ushort[]
        {
            (ushort)ProductTypeGen7.PowerController
        };

        /// <summary>
        /// Scales the temperature reading against the bandgap reading, taken as 1.2 V, then applies
        /// a line through 1.396 V at 25, with the larger slope above that voltage. The result falls
        /// as voltage rises. Example: adcTemp equal to adcBandgap gives 1.2 V and slope 0.003266,
        /// so 25 + 0.196 / 0.003266 ≈ 85.01. The division is in decimal, so there is no integer
        /// truncation; adcBandgap 0 throws DivideByZeroException.
        /// </summary>
        public static decimal CalculateChipTempsHCS08(int adcBandgap, int adcTemp)
        {
            decimal volts = 1.2m * ((decimal)adcTemp / adcBandgap);
            decimal slope = volts > 1.396m ? 0.003638m : 0.003266m;

            return 25m - ((volts - 1.396m) / slope);
        }

        /// <summary>
        /// Calculates the RGround present on a lane channel
        /// </summary>
        /// <param name="low">0 is a fault, because it means the Ground Fault sensed on the side that worked. Any other number is too high weirdly.</param>
        /// <param name="high">At 65535, the other side was a fault. Any other number is too low.</param>
        /// <param name="reworkedBackplane">whether the backplane is doing the new feedback resistance (true) or not (false)</param>
        /// <returns></returns>
        public static double CalculateRGround(int low, int high, bool reworkedBackplane = true)
        {
            // This value is the feedback resistance added to the backplane during rework
            double backplaneFeedbackResistance = reworkedBackplane ? 100.0 : 90.9;

            // Division by Zero happens here if value passed in is low is zero
            // After this is the inverse of the rest of the function
            // When the value passed in is low is zero, the remaining resistance of the remaining devices on the backplane are
            // as infinitely high as whatever the value passed in is low would be
            // Given when it is zero, the fault is in the actual device or the cable
            double top = ((((double)low) * backplaneFeedbackResistance) / ((double)ushort.MaxValue - (double)high));

            // Resistance across Rg
            double rgBottom = 1 / backplaneFeedbackResistance;

            // Solves a parallel pair: top equals the unknown Rg in parallel with the feedback
            // resistance, so removing the feedback conductance leaves Rg. Example with
            // reworkedBackplane: low 500 and high 64535 give top 50, then 1 / (0.02 − 0.01) = 100.
            // In double arithmetic low 0 returns 0 without throwing. A top equal to the feedback
            // value returns infinity. High 65535 makes top infinite and returns minus the feedback
            // value.
            return 1 / ((1 / top) - rgBottom);
        }

        public static double CalculateRTerm(int low, int high, bool onDeck = false)
        {
            // This value is the feedback resistance added to the backplane during rework
            double backplaneFeedbackResistance = onDeck ? 100 : 90.9;

            // Unlike CalculateRGround, onDeck chooses the 100 value and the default is 90.9.
            // Example with onDeck: low 1000 and high 2000 give 1000 × 100 / 63535 ≈ 1.574. High
            // 65535 divides by zero in double, giving an infinity with the numerator's sign, or
            // NaN when low equals high.
            return (high - low) * backplaneFeedbackResistance / ((double)ushort.MaxValue - (double)high);
        }

        public static decimal? ConvertAdcWithRefVoltage(decimal? adcValue, decimal voltageRef)
        {
            // Null passes straight through as null. Otherwise the reading is taken as a fraction
            // of the 16-bit full scale 65535 times voltageRef: 32768 with 3.3 gives about 1.65,
            // and 65535 gives exactly 3.3.
            if (adcValue == null)
            {
                return null;
            }

            return (adcValue / 65535) * voltageRef;
        }

        public static int EndingRaceNumberForCourse(int courseId)
        {
            // Course ids 1 to 4 end at 999, 2999, 3999 and 4999, while StartingRaceNumberForCourse
            // gives 1, 2001, 3001 and 4001. Any other id, including 0, throws
            // ArgumentOutOfRangeException naming courseId, so both switches must change together.
            switch (courseId)
            {
                case 1:
                    return 999;
                case 2:
                    return 2999;
                case 3:
                    return 3999;
                case 4:
                    return 4999;
                default:
                    throw new ArgumentOutOfRangeException("courseId");
            }
        }

        /// <summary>
        /// Gets a new instance of <see cref="SwimmingSettings"/> filled with the default configuration property values
        /// </summary>
        /// <returns></returns>
        public static SwimmingSettings GetDefaultSettings()
        {
            // Each call returns a new object that callers may change freely. ScoreboardMappings is
            // a new ObservableCollection filled from ScoreboardDefaults.DefaultMappings, so adding
            // or removing mappings leaves the defaults alone, though the elements are not cloned.
            // Three TimeSpan arguments mean hours, minutes and seconds; five mean days through
            // milliseconds. So the pad delays are 2 s at start, 15 s near end and 8 s far end,
            // backup comparison is 300 ms and button adjustment 150 ms.
            return new SwimmingSettings
            {
                DefaultPoolUnit = PoolUnit.Meters,
                DefaultPoolLength = 25,
                DefaultLaneMapping = Enums.LaneMapping.Normal,
                DefaultLanesInPool = 8,
                DefaultFirstLane = FirstLane.LaneOne,
                DefaultFarEndLaneMapping = Enums.LaneMapping.Normal,
                BeeperVolume = 0,
                ShowSecondsOnTimeOfDay = false,
                Use24HourClock = false,
                TimingResolution = TimingResolution.Hundredths,
                PadDelayAtStart = new TimeSpan(0, 0, 2),
                NearEndPadDelay = new TimeSpan(0, 0, 15),
                FarEndPadDelay = new TimeSpan(0, 0, 8),
                RelayJudgingInterval = new TimeSpan(0, 0, 1),
                BackupComparisonInterval = new TimeSpan(0, 0, 0, 0, 300),
                BackupButtonAdjustment = new TimeSpan(0, 0, 0, 0, 150),
                NearEndPrimaryFinish = FinishType.Pads,
                FarEndPrimaryFinish = FinishType.Pads,
                NearEndRelayJudgingDevice = TimingEventType.Rjp,
                FarEndRelayJudgingDevice = TimingEventType.Rjp,
                OddLengthRaceStartEnd = Enums.TimingEventEnd.Near,
                EvenLengthRaceStartEnd = Enums.TimingEventEnd.Near,
                RecordBackupSplits = true,
                PromoteInputsFarEnd = false,
                PromoteInputsNearEnd = false,
                SplitDisplayTime1 = new TimeSpan(0, 0, 6),
                SplitDisplayTime2 = new TimeSpan(0, 0, 6),
                PostIntermediatePlaces = true,
                ScoreboardSplits = Enums.ScoreboardSplits.Cumulative,
                ShowStartReactionTimes = true,
                AutomaticallyAdjustLaneMalfunction = false,
                GoverningBody = Enums.GoverningBody.Other,
                ScoreboardMappings = new ObservableCollection<ScoreboardMapping>(ScoreboardDefaults.DefaultMappings),
                DefaultScoreboardSingleLineStepTime = new TimeSpan(0, 0, 1),
                DefaultScoreboardSingleLineModuleListString = string.Empty,
                DefaultScoreboardPhasingTime = new TimeSpan(0, 0, 4),
                DefaultScoreboardPhasingEnabled = false,
                DefaultScoreboardSingleLineIncludePlaceOrder = false,
                DefaultScoreboardSingleLineStepCount = 1,
                WirelessChannel = 4,
                EnableWireless = false,
                WirelessPan = 0,
                DefaultAlwaysOffLanesString = string.Empty,
                ModuleOrder = ScoreboardModuleOrder.LaneOrder,
                ModulesUsed = 8,
                ClearLanesOnNextRace = false,
                DisableStartReactionForBackstroke = false,
                EmulateTenLaneNumber = false,
                LengthsCountDirection = ScoreboardLengthsCountDirection.Up,
                ScoreboardIntensity = 7,
                RecordFlag = ScoreboardRecordFlag.None,
                DefaultNearEndCableHarnessLaneMapping = Enums.LaneMapping.Normal,
                DefaultFarEndCableHarnessLaneMapping = Enums.LaneMapping.Normal,
                NameFormat = NameFormat.FirstInitLastName,
                NameCasing = NameCasing.AsEntered,
                ScoreboardDisplayForDq = ScoreboardDisplayForDq.ShowFinishTime,
                ScoreboardDisplayForMissedFinish = ScoreboardDisplayForMissedFinish.BlankTime,
                AllowPerLaneDistanceSetting = false,
                MMAlphaUdpServiceMode = MMAlphaUdpServiceMode.None,
                BlankRunningTime = BlankRunningTime.Never,
                ArchLightOnDuringRaces = true,
                DefaultSkipBlanksWhilePhasing = false,
                KeepTimesOnBoardForOffLanesAfterReset = true,
                DefaultFarEndOptions = DefaultFarEndOptions.AlwaysOff,
                DefaultFarEndRelay = false,
                DefaultFarEndMaxRaceDistance = 100,
                BlueSquarePrimaryPool = 1,
                BlueSquareOutputProtocol = ScoreboardOutputProtocol.WelvanixEnhanced,
                BlackDiamondPrimaryPool = 1,
                BlackDiamondOutputProtocol = ScoreboardOutputProtocol.WelvanixEnhanced,
                WirelessPrimaryPool = 1,
                MissedTouchWarning = true,
                NearEndCableHarnessEnd = Enums.TimingEventEnd.Near,
                FarEndCableHarnessEnd = Enums.TimingEventEnd.Far,
                NearEndCableHarnessPool = 1,
                FarEndCableHarnessPool = 1,
                TimerStartInputPool = 1,
                TimerStartInputEnd = Enums.TimingEventEnd.Near,
                TimerStartInputSpeedLightSegment = null,
                OnlyUseBackstrokeStartReactionForBackstrokeEvents = false,
                NearEndAdvancedLaneMappingString = string.Empty,
                FarEndAdvancedLaneMappingString = string.Empty,
                UseChampionshipSeedingForMmData = false,
                EventSkipMode = SessionEventSkipMode.None
            };
        }

        public static string GetServerErrorMessage(int errorCode)
        {
            // Only -101 has a specific message; every other code, positive or negative, falls back
            // to the generic error text. Both strings come from the generated resource class,
            // which looks them up for the current UI culture.
            switch (errorCode)
            {
                case -101:
                    return Gen7.Swimming.Common.Properties.Resources.ErrorCode101_CantTurnOffAllLanes;
                default:
                    return Gen7.Swimming.Common.Properties.Resources.Error;
            }
        }

        public static int StartingRaceNumberForCourse(int courseId)
        {
            // Accepts the same course ids as EndingRaceNumberForCourse; a course's numbers run
            // from this value up to that one, for example 2001 to 2999 for course 2.
            switch (courseId)
            {
                case 1:
                    return 1;
                case 2:
                    return 2001;
                case 3:
                    return 3001;
                case 4:
                    return 4001;
                default:
                    throw new ArgumentOutOfRangeException("courseId");
            }
        }
    }
}
