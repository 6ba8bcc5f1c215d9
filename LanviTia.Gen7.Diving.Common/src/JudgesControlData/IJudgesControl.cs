/*
 * The contract for the judges' hub. It covers start-up and authorization, commands that push event
 * titles, divers, results, leaderboards and judges' calls to the terminals, and settings for
 * modes, judge count, system id and backlight. What the hub reports comes back only through the
 * events: scores, change requests, terminal and lock statuses, errors, log lines and
 * firmware-update progress. The request methods all return void, so any answer they prompt can
 * reach the program only as one of these events.
 */
using System;
using System.Collections.Generic;

namespace LanviTia.JudgesControlData
{
    /// <summary>
    /// The judges' interface hub and its terminals. The members are those of the program's own
    /// implementation (031 FakeJudgesControl, used where no hub driver is present); the hub driver
    /// and its USB protocol are not part of the repository.
    /// </summary>
    public interface IJudgesControl : IDisposable
    {
        bool IsInitialized { get; }

        /// <summary>The firmware file set by SetParser.</summary>
        S19Parser Parser { get; }

        bool Initialize(int authResponse);
        bool InitializeWithSerial(int authResponse);
        int RequestAuthorizationData();
        void Shutdown();

        void ClearAllJudges();
        void ClearOneJudge(int judgeNumber);
        void ResetFrameIds();
        void SetIgnoreNext(int ignoreCount);

        void SetHubMode(HubMode hubMode);
        HubMode GetHubMode();
        void SetScoringMode(ScoringMode mode);
        void SetDisplayMode(JudgesDisplayMode mode);
        /// <summary>
        /// The overload with a terminal id names a single terminal; the one without it takes no
        /// terminal, so it cannot single one out.
        /// </summary>
        void SetDisplayMode(int terminalId, JudgesDisplayMode mode);

        /// <summary>Ends (false) or starts an abort of the terminals' current entry.</summary>
        void SetAbortMode(bool abort);

        void SetJudgeCount(int judgeCount, bool enableReferee, bool enableAsstReferee);
        void SetMultiSystemMode(int systemCount);
        void SetSystemId(int systemId, int systemCount);

        /// <summary>Sets the system id and keeps the system count.</summary>
        void SetSystemId(int systemId);

        int GetSystemId();
        void SetBacklightState(bool backLightOn);
        /// <summary>
        /// The intensity is a byte, so any value passed must fit in 0 to 255.
        /// </summary>
        void SetIntensity(byte intensity);

        void SetEventString(string eventString);
        void SetEventStringShort(string eventString);
        /// <summary>
        /// These four all take the DiverInfo that JudgesControlDataConverters builds. GetDiverInfo
        /// blanks the DD, name or team when their setting is off, so an empty field here may come
        /// from a setting rather than from missing data.
        /// </summary>
        void SetCurrentDiverInfo(DiverInfo diverInfo);
        void SetJustDiveInfo(DiverInfo diverInfo);
        void SetJustDiverInfo(DiverInfo diverInfo);
        void SetJustDiverBInfo(DiverInfo diverInfo);
        /// <summary>
        /// The ResultsInfo that GetResultsInfo builds holds awards only for judges numbered up to
        /// the event's panel size, sorted by judge number. CastOut has one flag per award, in the
        /// same order.
        /// </summary>
        void SetCurrentResults(ResultsInfo resultsInfo);

        /// <summary>
        /// Sends one page of the leaderboard to the hub; null clears it.
        /// </summary>
        void SetFullLeaderInfo(IList<DiverInfo> leaderInfoList);

        /// <summary>
        /// GetJudgesCallInfo has already chosen panel A or B when building the info; the panel char
        /// is passed here as a separate argument.
        /// </summary>
        void PostJudgesCall(JudgesCallInfo judgesCallInfo, char panel);
        void SendJudgesCallInfo(int judge, char panel, string name, string team);

        void SetArtSwimAthleteInfo(string name, string team, int order);
        void SetArtSwimCurrentElements(IList<int> elements, int totalElementCount);
        void SetArtSwimElementsList(IList<string> elements);
        /// <summary>
        /// The awards are raw bytes, with one inner list for each judge.
        /// </summary>
        void SetArtSwimRoutineAwards(IList<IList<byte>> awardsByJudge);
        void ResetArtSwimSyncTimer();

        void RequestAllTerminalStatuses();
        void RequestTerminalStatus(int judge);
        void RequestLockStatus(string serialNumber);
        void RequestUnlockRs232(string serialNumber);
        void SendChallengeResponse(IList<byte> response);
        void SendRawData(IList<byte> rawData);

        /// <summary>
        /// These four calls drive a firmware update. They take the same ConnectedDevice type that
        /// NewDeviceFound and DeviceDone carry, and the firmware file set through SetParser can be
        /// read back through Parser.
        /// </summary>
        void ScanForDevices();
        void SetUpdateDevices(IEnumerable<ConnectedDevice> updateDevices);
        void SetParser(string filename);
        void SendUpdateNotification(ConnectedDevice device, int packetCount);

        event EventHandler<BacklightStateEventArgs> BacklightStateChanged;
        event EventHandler<ChangeRequestedEventArgs> ChangeRequested;
        event EventHandler<ChangeRequestedEventArgs> ClearFromRefOrdered;
        event EventHandler<JudgesHardwarePresenceChangedEventArgs> JudgesHardwarePresenceChanged;
        event EventHandler<ScoreChangeEventArgs> ScoreChanged;
        event EventHandler<SyncErrorReceivedEventArgs> SyncErrorReceived;
        event EventHandler<TerminalStatusEventArgs> TerminalStatusReceived;
        event EventHandler<RawDataEventArgs> RawDataReceived;
        event EventHandler<UnlockRs232ChallengeEventArgs> UnlockRs232ChallengeReceived;
        event EventHandler<UnlockRs232StatusEventArgs> UnlockRs232StatusReceived;
        event EventHandler<FirmwareUpdateEventArgs> DeviceDone;
        event EventHandler<EventArgs> KeepAlive;
        event EventHandler<FirmwareUpdateEventArgs> NewDeviceFound;
        event EventHandler<RefereeApprovalEventArgs> RefereeApprovalIssued;
        event EventHandler<UsbBufferStatusEventArgs> UsbBufferStatusRecieved;
        event EventHandler<CommErrorEventArgs> CommError;
        event EventHandler<LogEventArgs> LogMessage;
        event EventHandler<JudgePresentEventArgs> JudgePresent;
    }
}
