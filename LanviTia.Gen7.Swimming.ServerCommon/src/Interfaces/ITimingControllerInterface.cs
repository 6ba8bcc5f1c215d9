#region Using

using System.Threading.Channels;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.Interfaces;

/// <summary>
/// The timing controller: the timing console of the timer and the timing bus behind it (a legacy
/// backplane or the serial CAN backplane with its nodes). Starts and touches it receives are
/// published as <see cref="SwimStartEvent"/> and <see cref="SwimTimingEvent"/>.
/// </summary>
public interface ITimingControllerInterface : ITimerboardDevice, IDisposable
{
    #region Properties

    /// <summary>
    /// Backplane found by InitializeDevs; None before that.
    /// </summary>
    BackplaneType BackplaneType { get; }

    string? SerialNumber { get; }

    /// <summary>
    /// Set once, before InitializeComms, when the interface is opened only to read the console's
    /// time of day (the Set Time of Day service).
    /// </summary>
    WriteOnce<bool> IsForTimeOfDayService { get; }

    /// <summary>
    /// How many courses the backplane can time at once.
    /// </summary>
    int MaxSimultaneousCourses { get; }

    /// <summary>
    /// Serial nodes by bus address.
    /// </summary>
    Dictionary<int, Gen7DeviceNodeSerial> SerialConnectedDevices { get; }

    bool VersionsOk { get; }

    #endregion

    #region Methods

    Task<SpeedlghtTestResultsInfo> FlashSpeedlightSegmentAsync(byte segmentId);

    IEnumerable<CourseMapping> GetAllSerialCourseConfigs();

    IEnumerable<Gen7SerialSegment> GetAllSerialSegments();

    IAsyncEnumerable<DataPacket> GetLicenseFileAsync();

    IAsyncEnumerable<DataPacket> GetSerialConfigFile();

    /// <summary>
    /// Battery and current of the timer, in millivolts and milliamps, as last reported.
    /// </summary>
    (double msBattery, double msCurrent) GetTimerVoltages();

    Task<TimingBusIntegrityResultsResponse> GetTimingBusIntegrityResults();

    Task RefreshStartNodePlugStates(int courseId);

    /// <summary>
    /// Null detaches the reader.
    /// </summary>
    void RegisterAdcStreamChannel(Channel<AdcStreamEvent>? channel);

    void RegisterSerialAdcStreamChannel(Channel<SerialAdcStreamInfo>? channel);

    Task RequestNodeTempVoltageMoisture();

    /// <summary>
    /// Asks the timing console for its time of day and sets this computer's clock from the reply.
    /// </summary>
    Task RequestTimeOfDayForStartup();

    Task RequestTimerVoltages();

    Task SetLaneMappingSerial(int courseId, int configId, LaneMapping laneMappingNear, LaneMapping laneMappingFar, bool configureHardware);

    Task SetMeasureModeLegacy(bool measureModeOn);

    Task SetMeasureModeSerial(byte courseId, bool measureModeOn, bool inputPowerOn, bool enableSyncMessages);

    Task<bool> SetSerialConfigFile(IAsyncEnumerable<DataPacket> dataStream);

    Task SetTimeOfDay(byte hours, byte minutes, byte seconds, byte dayOfWeek, byte month, byte day, ushort year);

    /// <summary>
    /// Simulator only: a touch or button as the console would report it. time is in 100 ns ticks
    /// from the start.
    /// </summary>
    Task SimulatorInjectEvent(int courseId, int laneNumber, TimingEventEnd eventEnd, TimingEventType eventType, bool isClosed, long time);

    /// <summary>
    /// Simulator only: a start as the console would report it.
    /// </summary>
    Task SimulatorInjectStart(int courseId, TimingEventEnd eventEnd, bool isClosed, long time);

    Task StartAllAdcStreams();

    /// <summary>
    /// Bus 0 starts one node's stream at address; bus 1 with address 0 starts the backplane's own.
    /// </summary>
    Task StartAllAdcStreamsSerial(byte bus, byte address);

    Task StartSlowStepForNode(byte address, bool useSlowTiming);

    Task StartTimerStartAdcStream();

    Task StopAllAdcStreams();

    Task StopAllAdcStreamsSerial(byte bus, byte address);

    Task StopTimerStartAdcStream();

    Task TestTimingAndScoreboardBusIntegrity(IScoreboardControllerInterface scoreboardControllerInterface);

    Task UpdateLicenseFileAsync(IAsyncEnumerable<DataPacket> dataStream);

    #endregion
}
