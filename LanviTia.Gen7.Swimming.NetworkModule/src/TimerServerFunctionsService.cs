/*
 * Exposes timer-server operations by forwarding calls to the timing, scoreboard and power
 * controller interfaces, the system controller, the settings repository and a few services
 * resolved from the container. Most results come back as already-completed tasks. The three
 * controller interfaces are injected through properties and may be null, so every read goes
 * through a getter that logs a warning while the value is unset. Some operations act on the host
 * itself: they set the clock and time zone, write and run shell scripts for shutdown and package
 * install, and clean the temp directory. Uploads stream data packets into the firmware temp
 * directory, and StartServerUpdateAsync installs its package from that same directory. A firmware
 * update turns power polling off, and ScanTimerHardwareAsync turns it back on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AutoMapper;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.Logging;
using LanviTia.Gen7.Swimming.Logging.Server;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using JetBrains.Annotations;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Ioc;
using TimeZoneConverter;
using Unity;
using System.Diagnostics;

namespace LanviTia.Gen7.Swimming.NetworkModule
{
    public class TimerServerFunctionsService : ITimerServerFunctions
    {
        /// <summary>
        /// The doubled braces escape to a literal placeholder, so the value is
        /// "TimerServerFunctionsService: {0}", a format string with one open slot; several methods
        /// append their own details after it.
        /// </summary>
        private static readonly string DefaultLogFormat = $"{nameof(TimerServerFunctionsService)}: {{0}}";

        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Used only by FinishShutdown, to stop the application on hosts that are not Linux.
        /// </summary>
        private readonly IHostApplicationLifetime _lifetime;

        private readonly ILogger<TimerServerFunctionsService> _logger;

        private readonly IMapper _mapper;

        /// <summary>
        /// Used only to read the single settings row in GetSwimmingSettingsAsync.
        /// </summary>
        private readonly IGenericRepository<SwimmingContext> _swimmingRepository;

        /// <summary>
        /// Consulted only for the demo check in GetVersionMismatchesAsync.
        /// </summary>
        private readonly IHostEnvironment _env;

        /// <summary>
        /// Supplies the course count, the per-course controllers, the course status and the
        /// any-running flag.
        /// </summary>
        private readonly IServerSystemController _sysControl;

        /// <summary>
        /// Filled through the property setter rather than the constructor; within this class only
        /// the logging getter reads it.
        /// </summary>
        private IPowerControllerInterface _powerControllerInterface;

        private IScoreboardControllerInterface _scoreboardControllerInterface;

        private ITimingControllerInterface _timingControllerInterface;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimerServerFunctionsService" /> class.
        /// </summary>
        /// <param name="env"></param>
        /// <param name="sysControl"></param>
        /// <param name="swimmingRepository"></param>
        /// <param name="logger"></param>
        /// <param name="lifetime"></param>
        /// <param name="mapper"></param>
        public TimerServerFunctionsService([OptionalDependency] IHostEnvironment env, IServerSystemController sysControl, IGenericRepository<SwimmingContext> swimmingRepository, ILogger<TimerServerFunctionsService> logger, IHostApplicationLifetime lifetime, IMapper mapper, IEventAggregator eventAggregator)
        {
            _env = env;
            _sysControl = sysControl;
            _swimmingRepository = swimmingRepository;
            _logger = logger;
            _lifetime = lifetime;
            _mapper = mapper;
            _eventAggregator = eventAggregator;
 
        }

        /// <summary>
        /// Gets or sets the power controller interface.
        /// </summary>
        [OptionalDependency]
        public IPowerControllerInterface PowerControllerInterface
        {
            get
            {
                // Logs on every read while unset, so even a plain null check, such as the ones in
                // GetVersionMismatchesAsync, writes a warning; the null is still returned to the
                // caller.
                if (_powerControllerInterface == null)
                {
                    _logger.LogWarning(
                        $"{nameof(PowerControllerInterface)} was not resolved. There will be unexpected results");
                }

                return _powerControllerInterface;
            }

            set => _powerControllerInterface = value;
        }

        /// <summary>
        /// Gets or sets the scoreboard controller interface.
        /// </summary>
        [OptionalDependency]
        public IScoreboardControllerInterface ScoreboardControllerInterface
        {
            get
            {
                // Same warn-and-return-null behaviour as the power controller getter.
                if (_scoreboardControllerInterface == null)
                {
                    _logger.LogWarning(
                        $"{nameof(ScoreboardControllerInterface)} was not resolved. There will be unexpected results");
                }

                return _scoreboardControllerInterface;
            }

            set => _scoreboardControllerInterface = value;
        }

        /// <summary>
        /// Gets or sets the timing controller interface.
        /// </summary>
        [OptionalDependency]
        public ITimingControllerInterface TimingControllerInterface
        {
            get
            {
                // Same warn-and-return-null behaviour; this warning also names the service, since
                // most operations here depend on the timing controller.
                if (_timingControllerInterface == null)
                {
                    _logger.LogWarning(
                        $"{nameof(TimingControllerInterface)} was not resolved. There will be unexpected results from {nameof(TimerServerFunctionsService)}");
                }

                return _timingControllerInterface;
            }

            set => _timingControllerInterface = value;
        }

        /// <inheritdoc />
        public Task CycleMmPortAsync()
        {
            // Resolved from the global container on each call instead of being injected; the port
            // cycle runs synchronously before the completed task is returned.
            var ms = ContainerLocator.Container.Resolve<IMeetMgmtService>();
            ms.CyclePort();
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task<IEnumerable<CourseMappingDto>> GetAllSerialCourseConfigsAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // When the timing controller is unset, the mapper receives null instead of a source
            // collection.
            var configs = _mapper.Map<IEnumerable<CourseMappingDto>>(TimingControllerInterface?.GetAllSerialCourseConfigs());
            return Task.FromResult(configs);
        }

        public Task<IEnumerable<Gen7SerialSegment>> GetAllSerialSegmentsAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Yields null, not an empty sequence, when the timing controller is unset.
            return Task.FromResult(TimingControllerInterface?.GetAllSerialSegments());
        }

        public Task<BackplaneType> GetBackplaneTypeAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Falls back to Unknown when no timing controller is present; GetServerInfoAsync
            // passes this value on as it is.
            return Task.FromResult(TimingControllerInterface?.BackplaneType ?? BackplaneType.Unknown);
        }


        /// <inheritdoc />
        public Task<IEnumerable<Gen7DeviceNode>> GetConnectedDevicesAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // The cast to the nullable ITimerboardDevice lets a null controller fall through to
            // the empty-list fallback; a non-null controller that does not implement that
            // interface throws at the cast instead.
            var tcDevices = ((ITimerboardDevice?)TimingControllerInterface)?.ConnectedDevices ?? Array.Empty<Gen7DeviceNode>().ToList();
            var scbdDevices = ((ITimerboardDevice?)ScoreboardControllerInterface)?.ConnectedDevices ?? Array.Empty<Gen7DeviceNode>().ToList();
            var pcDevices = ((ITimerboardDevice?)PowerControllerInterface)?.ConnectedDevices ?? Array.Empty<Gen7DeviceNode>().ToList();

            // The TimerServer is a fake device
            var serverDevice = new[] {new Gen7DeviceNode
            {
                // The server's own entry uses its product type as the device id and the server's
                // semantic version as its firmware version.
                DeviceId = (ushort)ProductTypeGen7.TimerServer,
                ProductType = ProductTypeGen7.TimerServer,
                FirmwareVersion = SwimmingConstants.Version
            }};

            // Union drops duplicates by the node type's equality and is deferred, so the
            // controllers' lists are enumerated only when the caller iterates; the server entry
            // always comes first.
            var devices = serverDevice.Union(tcDevices).Union(scbdDevices).Union(pcDevices);
            return Task.FromResult(devices);
        }

        /// <inheritdoc />
        public IAsyncEnumerable<DataPacket> GetCurrentSerialConfigFileAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            return TimingControllerInterface.GetSerialConfigFile();
        }

        /// <inheritdoc />
        public IAsyncEnumerable<DataPacket> GetLicenseFileAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            return TimingControllerInterface.GetLicenseFileAsync();
        }

        /// <inheritdoc />
        public Task<PowerStateChangedEventInfo> GetPowerStateAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Resolves the power controller from the container instead of reading the property,
            // and copies its Last* values and flags into one snapshot object.
            var powerController = ContainerLocator.Current.Resolve<IPowerControllerInterface>();
            var eventInfo = new PowerStateChangedEventInfo(powerController.LastBatteryPercentage,
                                                           powerController.LastChargingState,
                                                           powerController.LastExternalPowerState,
                                                           powerController.LastBatteryCharge,
                                                           powerController.LastBatteryCurrent,
                                                           powerController.LastBatteryTemperature,
                                                           powerController.LastBatteryVoltage,
                                                           powerController.IsBatteryLow,
                                                           powerController.Capacity);

            return Task.FromResult(eventInfo);
        }

        public Task<bool> GetRaceRunningStatusAsync()
        {
            // True when the system controller reports any course running; ShutdownTimerAsync does
            // its own per-course check instead of calling this.
            return Task.FromResult(_sysControl.AreAnyRunning);
        }


        /// <inheritdoc />
        public Task<SerialConnectionInfo> GetSerialConnectionInfoAsync()
        {
            // Builds four values from the serial device map: the count of connected devices,
            // whether any of them is a serial harness, whether any harness sits at the far end,
            // and whether the msBattery reading from GetTimerVoltages is above 1500.
            return Task.FromResult(new SerialConnectionInfo(
                TimingControllerInterface.SerialConnectedDevices.Count,
                TimingControllerInterface.SerialConnectedDevices.Any(kvp => kvp.Value is Gen7DeviceNodeSerialHarness),
                TimingControllerInterface.SerialConnectedDevices.Any(kvp => kvp.Value is Gen7DeviceNodeSerialHarness { End: TimingEventEnd.Far}),
                TimingControllerInterface.GetTimerVoltages().msBattery > 1500));
        }

        /// <inheritdoc />
        public async Task<ServerInfo> GetServerInfoAsync()
        {
            // The five lookups are awaited one after another; each returns a completed task, so
            // waiting for them in sequence adds no delay.
            var serverVersion = await GetServerVersionAsync();
            var platform = await GetPlatformTypeAsync();
            var semVer = await GetServerSemanticVersionAsync();
            var serialNumber = await GetTimerSerialNumberAsync();
            var backplane = await GetBackplaneTypeAsync();

            // Reports the level of the "file" sink, the same sink that SetTimerLogLevelAsync
            // changes.
            return new ServerInfo(serverVersion, platform, semVer, serialNumber, backplane, SwimmingServerLogger.GetLogLevel("file"));
        }

        /// <inheritdoc />
        public Task<SemanticVersion> GetServerSemanticVersionAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var semanticVersion = SwimmingConstants.Version;

            return Task.FromResult(semanticVersion);
        }


        /// <inheritdoc />
        public Task<SwimmingSettings> GetSwimmingSettingsAsync(params string[] includes)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Reads the settings row with Id 1 in read-only form and passes any includes on to the
            // repository; with no arguments, includes is an empty array.
            return _swimmingRepository.GetSingleReadOnlyAsync<SwimmingSettings>(ss => ss.Id == 1, includes);
        }

        /// <inheritdoc />
        public Task<SystemCourseStatus> GetSystemCourseStatusAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            return _sysControl.GetSystemCourseStatus();
        }

        /// <inheritdoc />
        public Task<DateTime> GetTimeOfDayAsync(GetTimeOfDayInfo info)
        {
            // Ignores the request and returns the server's local clock, which
            // SyncTimeOfDayToServerAsync sets on Linux.
            return Task.FromResult(DateTime.Now);
        }

        /// <inheritdoc />
        public Task<string> GetTimerSerialNumberAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);
            var serialNumber = ServerConstants.GetTimerSerialNumber();

            // Leading and trailing whitespace is trimmed before the number is reported here and
            // inside ServerInfo.
            return Task.FromResult(serialNumber.Trim());
        }

        public Task<TimingBusIntegrityResultsResponse> GetTimingBusIntegrityResultsAsync()
        {
            // Passes the controller's task through unchanged, with no wrapping or logging.
            return TimingControllerInterface.GetTimingBusIntegrityResults();
        }

        public Task<List<VersionMismatch>> GetVersionMismatchesAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var mismatches = new List<VersionMismatch>();

            // In a demo host the list is always empty and no controller is queried.
            if (_env.IsDemo())
            {
                return Task.FromResult(mismatches);
            }

            // Only the timing and scoreboard controllers are checked. Each controller whose
            // versions are not OK adds one entry with its reported version and the allowed minimum
            // and maximum, so the list holds zero, one or two entries.
            if (TimingControllerInterface != null && !TimingControllerInterface.VersionsOk)
            {
                var tcMismatch = new VersionMismatch(ProductTypeGen7.TimingController, TimingControllerInterface.Version, SwimmingConstants.MinTimingControllerVersion, SwimmingConstants.MaxTimingControllerVersion);

                mismatches.Add(tcMismatch);
            }

            if (ScoreboardControllerInterface != null && !ScoreboardControllerInterface.VersionsOk)
            {
                var tcMismatch = new VersionMismatch(ProductTypeGen7.ScoreboardController, ScoreboardControllerInterface.Version, SwimmingConstants.MinScoreboardControllerVersion, SwimmingConstants.MaxScoreboardControllerVersion);

                mismatches.Add(tcMismatch);
            }

            return Task.FromResult(mismatches);
        }

        /// <inheritdoc />
        public Task ScanTimerHardwareAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Power polling is switched on before the version requests go out, which reverses the
            // switch-off done by StartFirmwareUpdateAsync.
            PowerControllerInterface.SetPowerPolling(true);

            // All three requests start at once and run concurrently; the power controller's
            // request gets false where the other two get true.
            var versionTasks = new List <Task>
            {
                TimingControllerInterface.RequestVersion(true),
                ScoreboardControllerInterface.RequestVersion(true),
                PowerControllerInterface.RequestVersion(false)
            };

            // The returned task completes when every request has finished, and it faults if any of
            // them faults.
            return Task.WhenAll(versionTasks);
        }

        /// <inheritdoc />
        public Task SetArchLightsColorAsync([NotNull] SetArcLightsColorInfo request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Relies on the request type's Deconstruct to yield the lights selector followed by
            // the three color components.
            var (lights, red, green, blue) = request;

            _logger.LogTraceWithCallerName($"{DefaultLogFormat} Lights: {red}, Green: {blue}");

            return ScoreboardControllerInterface.SetArchLightsColor(lights, red, green, blue);
        }

        /// <inheritdoc />
        public Task SetDeckPowerAsync([NotNull] DeckPowerInfo request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            var (courseId, power) = request;

            _logger.LogTraceWithCallerName($"{DefaultLogFormat} CourseId: {courseId}, Power: {power}");

            // Publishes the request object itself on the event aggregator and returns at once;
            // subscribers to DeckPowerChangedEvent do the switching, and this method does not wait
            // for them.
            _eventAggregator.GetEvent<DeckPowerChangedEvent>().Publish(request);

            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public async Task SetMeasureModeAsync([NotNull]MeasureModeInfo request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            var (courseId, measureModeOn, inputPowerOn, enableSyncMessages) = request;

            _logger.LogTraceWithCallerName($"{DefaultLogFormat} CourseId: {courseId}, MeasureModeOn: {measureModeOn}");

            // A missing controller or an Unknown backplane leaves measure mode unchanged without
            // error. Legacy backplanes receive only the on/off flag, while serial backplanes also
            // receive the course plus the input-power and sync-message flags. Any other enum value
            // throws.
            switch (TimingControllerInterface?.BackplaneType)
            {
                case null:
                case BackplaneType.Unknown:
                    break;
                case BackplaneType.Legacy:
                    await TimingControllerInterface?.SetMeasureModeLegacy(measureModeOn);
                    break;
                case BackplaneType.Serial:
                    // The byte cast keeps only the low eight bits of the course id, so course 257
                    // would be sent as course 1.
                    await TimingControllerInterface?.SetMeasureModeSerial((byte)courseId, measureModeOn, inputPowerOn, enableSyncMessages);
                    break;
                default:
                    throw new ArgumentOutOfRangeException($"{nameof(BackplaneType)}");
            }
        }

        /// <inheritdoc />
        public Task SetPoolSettingsForTestingAsync(PoolSettingsForTestingInfo request)
        {
            // Calls throw synchronously here instead of returning a faulted task, so callers see
            // the exception at the call itself.
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public Task SetRaceSettingsForTestingAsync(RaceSettingsForTestingInfo request)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public Task SetScoreboardIntensityAsync(int intensity)
        {
            // Accepts 0 through 8 inclusive, so 9 or -1 throws; a valid value is sent on as a
            // byte.
            if (intensity is < 0 or > 8)
            {
                throw new ArgumentException("invalid intensity");
            }

            // With no scoreboard controller the call succeeds and does nothing, but reading the
            // getter still writes a warning.
            if (ScoreboardControllerInterface != null)
            {
                return ScoreboardControllerInterface.SetIntensity((byte)intensity);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Uses the same pattern as the intensity setter: it does nothing when no scoreboard
        /// controller is set, and otherwise forwards the course and both formatting flags.
        /// </summary>
        public Task SetTimeOfDayOptions(int courseId, bool use24HourClock, bool showSecondsOnTimeOfDay)
        {
            if (ScoreboardControllerInterface != null)
            {
                return ScoreboardControllerInterface.UpdateClockFormattingOptions(courseId, use24HourClock,
                    showSecondsOnTimeOfDay);
            }

            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public async Task SetTimerLogLevelAsync(SetTimerLogFileLevelInfo request)
        {
            // The "file" sink level is changed first, and subscribers are told about the new level
            // only after that change completes.
            await SwimmingServerLogger.ChangeMinLogLevel("file", request.Level, true);
            var levelInfo = new ServerLogLevelChangedEventInfo(request.Level);
            _eventAggregator.GetEvent<ServerLogLevelChangedEvent>().Publish(levelInfo);
        }

        /// <inheritdoc />
        public Task<int> ShutdownTimerAsync(ShutdownTimerRequest request)
        {
            _logger.LogInformationWithCallerName(DefaultLogFormat);

            // Return codes: -2 when the pass key does not match, -1 when any course is running,
            // and 0 once shutdown has been scheduled.
            if (request.PassKey != "die123")
            {
                return Task.FromResult(-2);
            }

            var isRunning = false;
            // Courses are numbered from 1 to CourseCount inclusive; the loop does not stop at the
            // first running course, so every course controller is queried.
            for (var i = 1; i <= _sysControl.CourseCount; i++)
            {
                if (_sysControl.GetControllerForCourse(i).IsRunning)
                {
                    isRunning = true;
                }
            }

            if (isRunning)
            {
                return Task.FromResult(-1);
            }

            // Shutting down takes 4.5s, so don't wait for it to finish before saying that we are.
            _ = Task.Run(FinishShutdown);

            // The 0 goes back to the caller before FinishShutdown ends its delay, so the reply is
            // sent while the host is still up.
            return Task.FromResult(0);
        }

        public Task StartAdcStreamsAsync(StartAdcStreamsInfo request)
        {
            // Speed is only logged; only the course and the new mode reach the ADC controller.
            var (courseId, speed, newMode) = request;
            _logger.LogTraceWithCallerName($"{DefaultLogFormat} speed: {speed}");

            _logger.LogInformation($"StartAdc: {newMode}");
            var adc = ContainerLocator.Current.Resolve<IAdcStreamController>();
            // The mode is set and the lane records are cleared before the streams start, so a new
            // run does not begin with records left from an earlier one.
            adc.SetMode(courseId, newMode);
            adc.ClearLaneRecords((byte)courseId);
            adc.StartStreams((byte)courseId);
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task StartFirmwareUpdateAsync(StartFirmwareUpdateInfo request)
        {
            var (updateKey, fileName) = request;

            // X2 prints two upper-case hex digits, so CAN address 10 on bus 1 is logged as 0A@01.
            _logger.LogInformationWithCallerName($"{{0}} {updateKey.CanAddress:X2}@{updateKey.CanBus:X2} - {fileName}");

            var deviceId = updateKey.DeviceId;

            // Power polling stays off after the upload has started; ScanTimerHardwareAsync is
            // where it is switched back on.
            PowerControllerInterface.SetPowerPolling(false);

            // The device-id sets are tested in a fixed order: timing controller, scoreboard
            // controller, scoreboard node, then power controller. The first set that contains the
            // id picks the target, and an id found in none of them throws.
            if (SwimmingConstants.TimingControllerFirmwareUpdatableDevices.Contains(deviceId))
            {
                // Timing-controller and scoreboard-node targets get a product type derived from
                // the device id; the scoreboard and power controller targets use a fixed product
                // type.
                return TimingControllerInterface.UploadFirmware(updateKey, fileName, ServerConstants.GetProductTypeFromDeviceId(deviceId));
            }

            if (SwimmingConstants.ScoreboardControllerFirmwareUpdatableDevices.Contains(deviceId))
            {
                return ScoreboardControllerInterface.UploadFirmware(updateKey, fileName, ProductTypeGen7.ScoreboardController);
            }

            if (SwimmingConstants.ScoreboardNodeFirmwareUpdatableDevices.Contains(deviceId))
            {
                return ScoreboardControllerInterface.UploadNodeFirmware(updateKey, fileName, ServerConstants.GetProductTypeFromDeviceId(deviceId));
            }

            if (SwimmingConstants.PowerControllerFirmwareUpdatableDevices.Contains(deviceId))
            {
                return PowerControllerInterface.UploadFirmware(updateKey, fileName, ProductTypeGen7.PowerController);
            }

            throw new ArgumentException("Invalid DeviceId", "devId");
        }

        /// <inheritdoc />
        public Task<bool> StartServerUpdateAsync(StartServerUpdateInfo request)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Runs the install only when Mono is detected; on any other runtime it returns false
            // without touching the file system.
            if (!LanviTia.Gen7.Swimming.Logging.Platform.IsRunningOnMono())
            {
                return Task.FromResult(false);
            }

            _logger.LogInformation($"Starting Server Software Update {request.FileName}");

            var uploadPath = ServerConstants.FirmwareTempDirectory;

            // Path.GetFileName drops any directory part of the requested name, so the package is
            // always taken from the firmware temp directory, where UploadServerUpdatePackageAsync
            // stores it.
            var filePath = Path.Combine(uploadPath,
                Path.GetFileName(request.FileName) ?? throw new InvalidOperationException("File path was invalid"));

            // Wraps the path in single quotes for bash and turns each quote inside it into '\''
            // (close, escaped quote, reopen); for example, a'b becomes 'a'\''b'.
            var quotedFilePath = $"'{filePath.Replace("'", @"'\''")}'";

            var installCommand = new StringBuilder();
            // The script starts with a bash shebang, removes the installed package and its install
            // directory, and then installs the uploaded package with reinstall and downgrade
            // allowed.
            installCommand.Append("#!/bin/bash\n");
            installCommand.AppendLine("opkg remove gen7swimming");
            installCommand.AppendLine("rm -rf /usr/local/gen7");
            installCommand.Append("opkg");
            installCommand.Append($" install {quotedFilePath} --force-reinstall --force-downgrade");
            File.WriteAllText("/tmp/install.sh", installCommand.ToString());

            var installProcessStartInfo = new ProcessStartInfo("/bin/bash")
            {
                Arguments = "/tmp/install.sh",
                CreateNoWindow = true,
                RedirectStandardError = false,
                RedirectStandardOutput = false,
                UseShellExecute = true,
            };

            // The process is started but not awaited, so true means only that the install began,
            // not that it succeeded.
            var serverSoftwareInstall = Process.Start(installProcessStartInfo);

            _logger.LogInformation("Server Software Update Started");

            return Task.FromResult(true);
        }

        /// <inheritdoc />
        public Task StopAdcStreamsAsync(StopAdcStreamsInfo info)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            var adc = ContainerLocator.Current.Resolve<IAdcStreamController>();
            // Resolves the ADC controller on each call and returns its stop task directly.
            return adc.StopStreams(info.CourseId);
        }

        /// <inheritdoc />
        public async Task SyncTimeOfDayToServerAsync(SyncTimeOfDayToServerInfo info)
        {
            // The host clock and time zone are set only on Linux; on every platform the time is
            // still pushed to both controllers further down.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                _logger.LogTraceWithCallerName(DefaultLogFormat);

                // The incoming zone is a Windows id, while timedatectl expects an IANA id; for
                // example, "Eastern Standard Time" becomes "America/New_York".
                var tzId = TZConvert.WindowsToIana(info.TimeZone);

                _logger.LogInformation($"Setting TimeZone {info.TimeZone} - {tzId}");
                await Trdx.GetCommandOutput("/usr/bin/timedatectl", $"set-timezone {tzId}");

                // Builds the MMDDhhmmYYYY.ss argument that date accepts: month 3, day 7, hour 9,
                // minute 5 and second 2 give 03070905, then the four-digit year, then .02.
                var linuxDateString =
                    $"{info.Month:00}{info.Day:00}{info.Hour:00}{info.Minute:00}{info.Year:0000}.{info.Second:00}";

                await Trdx.GetCommandOutput("/bin/date", linuxDateString);

                _logger.LogInformation($"Settings Date/Time {linuxDateString}");
            }

            // Date fields are narrowed to bytes and the year to a ushort; the timing controller
            // also receives the day of week, while the scoreboard receives the showOnScbd flag
            // instead.
            await TimingControllerInterface.SetTimeOfDay((byte)info.Hour, (byte)info.Minute, (byte)info.Second,
                (byte)info.DayOfWeek, (byte)info.Month, (byte)info.Day, (ushort)info.Year);

            await ScoreboardControllerInterface.SetTimeOfDay((byte)info.Hour, (byte)info.Minute, (byte)info.Second,
                (byte)info.Month, (byte)info.Day, (ushort)info.Year, info.showOnScbd);
        }

        /// <inheritdoc />
        public Task TestBeeperAsync(int newVolume)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            return ScoreboardControllerInterface.TestBeeperVolume((byte)newVolume);
        }

        /// <inheritdoc />
        public Task TestExceptionAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // The exception is thrown inside Task.Run, so the caller gets a faulted task and sees
            // the DivideByZeroException only when it awaits.
            Func<Task> throwingTask = () => throw new DivideByZeroException();
            return Task.Run(throwingTask);
        }

        /// <inheritdoc />
        public Task UnlockIh232Async(UnlockIh232Info info)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Resolves the scoreboard controller from the container instead of reading the
            // property.
            var scoreboardController = ContainerLocator.Current.Resolve<IScoreboardControllerInterface>();
            return scoreboardController.UnlockIh232(info.Output);
        }

        /// <inheritdoc />
        public async Task UpdateLicenseFileAsync(IAsyncEnumerable<DataPacket> dataStream)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // The controller writes the license first, and the file is then read back from the
            // license path; if that file is missing, the method ends without enabling anything.
            await TimingControllerInterface.UpdateLicenseFileAsync(dataStream);

            if (!File.Exists(ServerConstants.LicenseFilePath))
            {
                return;
            }

            var licenseFileContent = await File.ReadAllTextAsync(ServerConstants.LicenseFilePath);

            var license = JsonConvert.DeserializeObject<License>(licenseFileContent);
            // Features are enabled only if at least one has an expiration later than now. Expired
            // entries are dropped and only names are passed, so with one feature expired yesterday
            // and one expiring next year, only the second name is sent.
            if (license?.FeatureCollection?.Any(lf => lf.Expiration > DateTimeOffset.Now) == true)
            {
                var features = license?.FeatureCollection.Where(lf => lf.Expiration > DateTimeOffset.Now)
                    .Select(lf => lf.Name).ToList();

                await ScoreboardControllerInterface.EnableLicensedFeatures(features);
            }
        }

        /// <inheritdoc />
        public Task<bool> UpdateSerialConfigFileAsync(IAsyncEnumerable<DataPacket> dataStream, SerialConfigFileInfo request)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Hands the data stream straight to the timing controller and returns its boolean
            // result.
            return TimingControllerInterface.SetSerialConfigFile(dataStream);
        }

        /// <inheritdoc />
        public async Task UpdateWirelessSettings(WirelessSettingsInfo request)
        {
            // Channel and PAN id are sent first, then after a 250 ms pause the enable flag, so the
            // enable state is always applied last.
            await ScoreboardControllerInterface.UpdateWirelessSettings(request.Channel, request.PanId);
            await Task.Delay(250);
            await ScoreboardControllerInterface.SetWirelessEnable(request.Enable);
        }

        /// <inheritdoc />
        public async Task UploadFirmwarePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Matching temp files are removed before the new upload is written; on Windows this
            // step does nothing.
            CleanTmpDir();

            var uploadPath = ServerConstants.FirmwareTempDirectory;

            // Only the file-name part of the request is kept, so the upload always lands in the
            // firmware temp directory; File.Create overwrites any existing file with that name.
            var filePath = Path.Combine(uploadPath,
                Path.GetFileName(request.FileName) ?? throw new InvalidOperationException());

            await using var destinationStream = File.Create(filePath);
            // Only the third part of each packet, the payload, is written; a byte array is written
            // as it is, and any other payload is first copied into an array.
            await foreach (var (_, _, data) in dataStream)
            {
                var dataArray = data is byte[] array ? array : data.ToArray();
                await destinationStream.WriteAsync(dataArray, 0, dataArray.Length);
            }
        }

        /// <inheritdoc />
        public async Task UploadServerUpdatePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request)
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            CleanTmpDir();

            string uploadPath = ServerConstants.FirmwareTempDirectory;

            // The whole package is held in memory first, so no file is created if the stream fails
            // partway through.
            await using var destinationStream = new MemoryStream();
            await foreach (var (_, _, data) in dataStream)
            {
                var dataArray = data is byte[] array ? array : data.ToArray();
                await destinationStream.WriteAsync(dataArray, 0, dataArray.Length);
            }

            var filePath = Path.Combine(uploadPath,
                Path.GetFileName(request.FileName) ?? throw new InvalidOperationException());

            await using var fileStream = File.Create(filePath);

            // Writing left the buffer's position at its end; rewinding is needed, or the copy
            // would write an empty file.
            destinationStream.Position = 0;
            await destinationStream.CopyToAsync(fileStream);
        }

        /// <summary>
        /// The pattern is not anchored, so a match anywhere in a name counts: any name with tmp
        /// followed later by .tmp, or Logs plus any one character plus zip, such as oldLogs.zip.
        /// </summary>
        private static readonly Regex FilesToRemoveRegex = new(@"(tmp.*\.tmp)|(Logs.zip)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private void CleanTmpDir()
        {
            // Skipped on Windows; elsewhere the whole temp tree is searched, including all
            // subdirectories.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return;

            // Cleanup any temporary files created in /tmp that weren't deleted already on cleanup
            var tmpFiles = Directory.GetFiles(Path.GetTempPath(), "*", SearchOption.AllDirectories);
            foreach (var tmpFile in tmpFiles)
            {
                var fileName = Path.GetFileName(tmpFile);
                if (FilesToRemoveRegex.IsMatch(fileName))
                    File.Delete(tmpFile);
            }

            // Remove tmp directories in /tmp/
            var tmpDirs = Directory.GetDirectories(Path.GetTempPath(), "tmp*.tmp", SearchOption.AllDirectories);
            foreach (var tmpDir in tmpDirs)
            {
                // Each directory named tmp*.tmp is deleted together with everything inside it.
                Directory.Delete(tmpDir, true);
            }
        }

        private async Task<int> FinishShutdown()
        {
            // Waits 4.5 s before acting; by then ShutdownTimerAsync has already returned 0 to its
            // caller.
            await Task.Delay(4500);

            // Linux hosts are halted by a bash script that runs shutdown; any other host only
            // stops this application through the host lifetime.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                var shutdownCommand = new StringBuilder();
                shutdownCommand.Append("#!/bin/bash\n");
                shutdownCommand.Append("shutdown -h now");
                await File.WriteAllTextAsync("/tmp/shutdown.sh", shutdownCommand.ToString());

                var installProcessStartInfo = new ProcessStartInfo("/bin/bash")
                {
                    Arguments = "/tmp/shutdown.sh",
                    CreateNoWindow = true,
                    RedirectStandardError = false,
                    RedirectStandardOutput = false,
                    UseShellExecute = true,
                };

                var tcSoftwareInstall = Process.Start(installProcessStartInfo);
            }
            else
            {
                _logger.LogInformation("Stopping Service");
                _lifetime.StopApplication();
            }

            return 0;
        }

        public Task<PlatformType> GetPlatformTypeAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Platform detection uses the logging library's Platform helper, the same helper
            // StartServerUpdateAsync uses for its Mono check.
            return Task.FromResult(LanviTia.Gen7.Swimming.Logging.Platform.RunningPlatform());
        }

        public Task<IEnumerable<LoadedAssemblyInfo>> GetServerAssembliesAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Dynamic assemblies are left out because they have no file on disk to read a version
            // from; each remaining assembly reports its file version, simple name and assembly
            // version.
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Select(a =>
            {
                var name = a.GetName();
                var s = name.Name;
                var version = name.Version;
                return new LoadedAssemblyInfo(System.Diagnostics.FileVersionInfo.GetVersionInfo(a.Location).FileVersion, s, version);
            })
            .ToList();

            return Task.FromResult<IEnumerable<LoadedAssemblyInfo>>(assemblies);
        }

        public Task<Version> GetServerVersionAsync()
        {
            _logger.LogTraceWithCallerName(DefaultLogFormat);

            // Returns the executing assembly's version, which is separate from the semantic
            // version that GetServerSemanticVersionAsync returns; ServerInfo carries both.
            var serverVersion = ApplicationInformation.ExecutingAssemblyVersion;

            return Task.FromResult(serverVersion);
        }
    }
}
