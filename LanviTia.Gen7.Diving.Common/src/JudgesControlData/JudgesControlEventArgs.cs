/*
 * Event-argument classes for the IJudgesControl events, one class per kind of hub report. Most
 * take their values in the constructor and expose get-only properties, so a handler cannot alter
 * what it receives. UnlockRs232ChallengeEventArgs, RefereeApprovalEventArgs and
 * UsbBufferStatusEventArgs have public setters instead, so they are filled in after construction.
 */
using System;
using System.Collections.Generic;

namespace LanviTia.JudgesControlData
{
    /// <summary>
    /// Carries the award one judge entered, as a decimal, for the ScoreChanged event.
    /// </summary>
    public class ScoreChangeEventArgs : EventArgs
    {
        public ScoreChangeEventArgs(int judgeNumber, decimal score)
        {
            JudgeNumber = judgeNumber;
            Score = score;
        }

        public int JudgeNumber { get; }
        public decimal Score { get; }
    }

    /// <summary>A judge asks to change the award already given.</summary>
    public class ChangeRequestedEventArgs : EventArgs
    {
        public ChangeRequestedEventArgs(int judgeNumber) => JudgeNumber = judgeNumber;

        /// <summary>
        /// IJudgesControl raises both ChangeRequested and ClearFromRefOrdered with this class, so
        /// the judge number alone does not say which one happened; only the event it arrived
        /// through does.
        /// </summary>
        public int JudgeNumber { get; }
    }

    /// <summary>
    /// Pairs a judge number with the status reported for that judge's terminal, for
    /// TerminalStatusReceived.
    /// </summary>
    public class TerminalStatusEventArgs : EventArgs
    {
        public TerminalStatusEventArgs(int judgeNumber, TerminalStatus terminalStatus)
        {
            JudgeNumber = judgeNumber;
            TerminalStatus = terminalStatus;
        }

        public int JudgeNumber { get; }
        public TerminalStatus TerminalStatus { get; }
    }

    /// <summary>A device found, done updating, or failed.</summary>
    public class FirmwareUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// Both NewDeviceFound and DeviceDone use this class, so a handler tells the two cases
        /// apart by the event, not by the arguments.
        /// </summary>
        public FirmwareUpdateEventArgs(ConnectedDevice device) => Device = device;

        public ConnectedDevice Device { get; }
    }

    /// <summary>A hub's RS-232 unlock challenge: which bytes of the answer it asks for.</summary>
    public class UnlockRs232ChallengeEventArgs : EventArgs
    {
        public int Count { get; set; }
        public int Index { get; set; }
        public int Location { get; set; }
        public int Offset { get; set; }
    }

    /// <summary>
    /// Identifies the hub by serial number, the same key that RequestLockStatus and
    /// RequestUnlockRs232 take, so an answer can be matched to the hub it concerns.
    /// </summary>
    public class UnlockRs232StatusEventArgs : EventArgs
    {
        public UnlockRs232StatusEventArgs(string serialNumber, LockStatus lockStatus)
        {
            SerialNumber = serialNumber;
            LockStatus = lockStatus;
        }

        public LockStatus LockStatus { get; }
        public string SerialNumber { get; }
    }

    public class RefereeApprovalEventArgs : EventArgs
    {
        /// <summary>
        /// These are two separate flags, so nothing in the type stops both, or neither, from being
        /// set.
        /// </summary>
        public bool ResultsApproved { get; set; }
        public bool ResultsRejected { get; set; }
    }

    public class UsbBufferStatusEventArgs : EventArgs
    {
        /// <summary>
        /// These are plain counts with no checks on them. For example, MaxQueueSlots 8 with
        /// QueueSlotsUsed 3 leaves 5 slots free.
        /// </summary>
        public int CharsInBuffer { get; set; }
        public int MaxQueueSlots { get; set; }
        public int QueueSlotsUsed { get; set; }
    }

    /// <summary>A USB error code: 1 checksum, 2 framing, 3 bad challenge response, 4 bad protocol, 5 buffer full.</summary>
    public class CommErrorEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor accepts any int; codes outside the five listed above are stored
        /// unchanged.
        /// </summary>
        public CommErrorEventArgs(int error) => Error = error;

        public int Error { get; }
    }

    public class LogEventArgs : EventArgs
    {
        public LogEventArgs(string logMessage) => LogMessage = logMessage;

        public string LogMessage { get; }
    }

    public class JudgePresentEventArgs : EventArgs
    {
        public JudgePresentEventArgs(int judgeNumber) => JudgeNumber = judgeNumber;

        public int JudgeNumber { get; }
    }

    public class BacklightStateEventArgs : EventArgs
    {
        public BacklightStateEventArgs(bool backlightOn) => BacklightOn = backlightOn;

        public bool BacklightOn { get; }
    }

    public class RawDataEventArgs : EventArgs
    {
        /// <summary>
        /// Data holds the same list the constructor received, not a copy of it.
        /// </summary>
        public RawDataEventArgs(IList<byte> data) => Data = data;

        public IList<byte> Data { get; }
    }

    public class SyncErrorReceivedEventArgs : EventArgs
    {
        public SyncErrorReceivedEventArgs(int judgeNumber) => JudgeNumber = judgeNumber;

        public int JudgeNumber { get; }
    }

    public class JudgesHardwarePresenceChangedEventArgs : EventArgs
    {
        public JudgesHardwarePresenceChangedEventArgs(JudgesHardwarePresence presence) => Presence = presence;

        public JudgesHardwarePresence Presence { get; }
    }
}
