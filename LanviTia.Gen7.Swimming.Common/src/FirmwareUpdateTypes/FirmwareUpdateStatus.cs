namespace LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;

/// <summary>
/// Unknown is value 0; the Error values name specific reasons an update cannot go ahead.
/// </summary>
public enum FirmwareUpdateStatus
{
    Unknown,
    Pending,
    Starting,
    InProgress,
    Done,
    NotStarted,
    Failed,

    ErrorUpdateInProgress,

    ErrorFirmwarePackageCorrupt,

    ErrorPackageDeviceMismatch,

    Reflashing,
    ChecksumComplete,
    Notifying,
    Cancelled,
    Uploading,
    TimedOut,

    // Statuses the timer clients report while they follow an update: a cancel under way, the
    // server copying its new package, and the failures of each step.
    Cancelling,
    Copying,
    Exception,
    Updating_Failed,
    Uploading_Failed
}
