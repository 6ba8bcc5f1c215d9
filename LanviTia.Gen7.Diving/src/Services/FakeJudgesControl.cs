/*
 * Simulates the judges' hardware without any device: most commands do nothing, and the only state
 * kept is the hub mode, the judge count, the display mode and a flag for each judge. Initialize
 * starts a 400 ms timer. On each tick the timer reports every configured judge as present and,
 * while the display mode is DiveEntry, sends one random score per judge. ClearAllJudges or
 * ClearOneJudge re-arms those scores. SetJudgeCount and SetDisplayMode can be called before or
 * after Initialize, because the timer reads the current values on every tick. ScanForDevices
 * reports one fixed judge device after a short delay.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using LanviTia.JudgesControlData;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.Services;

public sealed class FakeJudgesControl : IJudgesControl
{
    /// <summary>
    /// One flag per judge slot, indexed by judge number minus one; true means a score has been sent
    /// since that judge was last cleared.
    /// </summary>
    private readonly bool[] _sentYet = new bool[JudgePattern.MaxJudges];
    private HubMode _hubMode;
    /// <summary>
    /// Number of judges the timer reports; set by SetJudgeCount and zero until then, so no events
    /// are raised before it is set.
    /// </summary>
    private int _judgeCount;
    private JudgesDisplayMode _judgesDisplayMode;
    /// <summary>
    /// Stays null until Initialize runs, so Dispose uses a null check.
    /// </summary>
    private Timer? _timer;

    public void ClearAllJudges()
    {
        // Re-arms every slot, so each judge sends a new score on the next DiveEntry tick.
        for (var i = 0; i < _sentYet.Length; i++) { _sentYet[i] = false; }
    }

    /// <summary>
    /// Judge numbers are 1-based: clearing judge 3 resets index 2. A number of 0 or above the array
    /// length throws IndexOutOfRangeException.
    /// </summary>
    public void ClearOneJudge(int judgeNumber) => _sentYet[judgeNumber - 1] = false;

    /// <summary>
    /// Only stored and returned by GetHubMode; it has no effect on the simulation.
    /// </summary>
    public void SetHubMode(HubMode hubMode) => _hubMode = hubMode;
    public HubMode GetHubMode() => _hubMode;

    public void ResetFrameIds()
    { }

    public bool Initialize(int authResponse)
    {
        // System.Timers.Timer raises Elapsed on a thread-pool thread, so the simulated events
        // reach handlers off the UI thread.
        _timer = new Timer(400);
        _timer.Elapsed += TimerOnElapsed;
        _timer.Start();
        return true;
    }

    /// <summary>
    /// Returns success without starting the timer, so no presence or score events follow this path.
    /// </summary>
    public bool InitializeWithSerial(int authResponse) => true;

    public void PostJudgesCall(JudgesCallInfo judgesCallInfo, char panel)
    { }

    public void RequestAllTerminalStatuses()
    { }

    public int RequestAuthorizationData() => 0;

    public void RequestTerminalStatus(int judge)
    { }

    public void SendJudgesCallInfo(int judge, char panel, string name, string team)
    { }

    public void SetBacklightState(bool backLightOn)
    { }

    public void SetCurrentDiverInfo(DiverInfo diverInfo)
    { }

    public void SetCurrentResults(ResultsInfo resultsInfo)
    { }

    /// <summary>
    /// Read by TimerOnElapsed on each tick; only DiveEntry produces scores. The overload that takes
    /// a terminal id ignores its arguments.
    /// </summary>
    public void SetDisplayMode(JudgesDisplayMode mode) => _judgesDisplayMode = mode;
    public void SetDisplayMode(int terminalId, JudgesDisplayMode mode)
    { }

    public void SetFullLeaderInfo(IList<DiverInfo> leaderInfoList)
    { }

    public void SetJudgeCount(int judgeCount, bool enableReferee, bool enableAsstReferee)
    {
        // The referee flags are ignored; only the count decides how many judges the timer
        // simulates.
        _judgeCount = judgeCount;
    }

    public void SetJustDiveInfo(DiverInfo diverInfo)
    { }

    public void SetJustDiverBInfo(DiverInfo diverInfo)
    { }

    public void SetJustDiverInfo(DiverInfo diverInfo)
    { }

    public void SetArtSwimAthleteInfo(string name, string team, int order)
    { }

    public void SetArtSwimCurrentElements(IList<int> elements, int totalElementCount)
    { }

    public void SetArtSwimElementsList(IList<string> elements)
    { }

    public void SetArtSwimRoutineAwards(IList<IList<byte>> awardsByJudge)
    { }

    public void SetMultiSystemMode(int systemCount)
    { }

    public void ResetArtSwimSyncTimer()
    { }

    public void SetScoringMode(ScoringMode mode)
    { }

    public void SetSystemId(int systemId, int systemCount)
    { }

    public void SetSystemId(int systemId)
    { }

    public void SetAbortMode(bool abort)
    { }

    public void Shutdown()
    { }

    public void SetEventString(string eventString)
    { }

    public void SetEventStringShort(string eventString)
    { }

    public void RequestLockStatus(string serialNumber)
    { }

    public void RequestUnlockRs232(string serialNumber)
    { }

    public void SendChallengeResponse(IList<byte> response)
    { }

    public void SendRawData(IList<byte> rawData)
    { }

    public int GetSystemId() => 1;

    public void SendUpdateNotification(ConnectedDevice device, int packetCount)
    { }

    /// <summary>
    /// As an async void method, it returns to the caller at the first await, and exceptions from
    /// handlers cannot be caught by the caller.
    /// </summary>
    public async void ScanForDevices()
    {
        await Task.Delay(250);
        var device = new ConnectedDevice
        {
            DeviceType = DeviceType.Judge,
            SerialNumber = "0034006e001728564e45",
            SerialNumberList = new List<byte>
            {
                48,
                48,
                51,
                52,
                48,
                48,
                54,
                101,
                48,
                48,
                49,
                55,
                50,
                56,
                53,
                54,
                52,
                101,
                52,
                53
            },
            Voltage = 11.1m,
            SystemNumber = 1,
            UpdateStatus = UpdateStatus.ReadyToUpdate,
            Version = new Version(2, 1, 3)
        };
        // Raised from the continuation after the delay, not inside the caller's call.
        NewDeviceFound?.Invoke(this, new FirmwareUpdateEventArgs(device));
    }

    public void SetUpdateDevices(IEnumerable<ConnectedDevice> updateDevices)
    { }

    public void SetParser(string filename)
    { }

    public void SetIntensity(byte intensity)
    { }

    public void SetIgnoreNext(int ignoreCount)
    { }

    /// <summary>
    /// Reported as initialized even before Initialize has run.
    /// </summary>
    public bool IsInitialized => true;
    public S19Parser Parser { get; } = null!;

    public event EventHandler<BacklightStateEventArgs>? BacklightStateChanged;

    public event EventHandler<ChangeRequestedEventArgs>? ChangeRequested;

    public event EventHandler<ChangeRequestedEventArgs>? ClearFromRefOrdered;

    public event EventHandler<JudgesHardwarePresenceChangedEventArgs>? JudgesHardwarePresenceChanged;

    public event EventHandler<ScoreChangeEventArgs>? ScoreChanged;

    public event EventHandler<SyncErrorReceivedEventArgs>? SyncErrorReceived;

    public event EventHandler<TerminalStatusEventArgs>? TerminalStatusReceived;

    public event EventHandler<RawDataEventArgs>? RawDataReceived;

    public event EventHandler<UnlockRs232ChallengeEventArgs>? UnlockRs232ChallengeReceived;

    public event EventHandler<UnlockRs232StatusEventArgs>? UnlockRs232StatusReceived;

    public event EventHandler<FirmwareUpdateEventArgs>? DeviceDone;

    public event EventHandler<EventArgs>? KeepAlive;

    public event EventHandler<FirmwareUpdateEventArgs>? NewDeviceFound;

    public event EventHandler<RefereeApprovalEventArgs>? RefereeApprovalIssued;

    public event EventHandler<UsbBufferStatusEventArgs>? UsbBufferStatusRecieved;

    public event EventHandler<CommErrorEventArgs>? CommError;

    public event EventHandler<LogEventArgs>? LogMessage;

    public event EventHandler<JudgePresentEventArgs>? JudgePresent;

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes the timer only on the explicit Dispose path; the finalizer path skips managed
    /// objects.
    /// </summary>
    private void Dispose(bool disposing)
    {
        ReleaseUnmanagedResources();
        if (disposing)
        {
            _timer?.Dispose();
        }
    }

    ~FakeJudgesControl()
    {
        Dispose(false);
    }

    private void ReleaseUnmanagedResources()
    {
    }

    /// <summary>
    /// Runs every 400 ms. Worked case: with a count of 3 in DiveEntry, the first tick sends
    /// presence and a score for judges 1 to 3, and later ticks send only presence until a judge is
    /// cleared.
    /// </summary>
    private void TimerOnElapsed(object? sender, ElapsedEventArgs e)
    {
        for (var i = 0; i < _judgeCount; i++)
        {
            JudgePresent?.Invoke(this, new JudgePresentEventArgs(i + 1));
            if (_judgesDisplayMode == JudgesDisplayMode.DiveEntry)
            {
                // Reads and writes _sentYet on the timer thread while the Clear methods may write
                // it from another thread, without a lock.
                if (!_sentYet[i])
                {
                    // Next(1, 20) gives 1 to 19, so scores run from 0.5 to 9.5 in half-point
                    // steps; for example, 13 becomes 6.5.
                    var icount = System.Random.Shared.Next(1, 20);
                    ScoreChanged?.Invoke(this, new ScoreChangeEventArgs(i + 1, icount * 0.5m));
                    _sentYet[i] = true;
                }
            }
        }
    }
}
