using System;

namespace LanviTia.JudgesControlData
{
    /// <summary>
    /// What a judges' terminal shows. The names are the ones the diving screens send; the hub
    /// driver that turns them into terminal commands is not part of the repository.
    /// </summary>
    public enum JudgesDisplayMode
    {
        NoDisplay,
        Waiting,
        WaitingToNextCall,
        ScoreEntry,
        DiveEntry,
        HoldScore,
        ScoreDisplay,
        Scores,
        Results,
        JudgesAwards,
        JudgesNumbers,
        Flags,
        ScoreWithJudges,
        ScoreOnly,
        NoScore,
        Scramble,
        CrossCheck,
        Demo,
        DemoMode
    }

    /// <summary>How the interface hub runs: normal judging, device scans and firmware updates.</summary>
    public enum HubMode
    {
        Normal,
        Full,
        Gen7,
        MeetManagerGraphic,
        FastScan,
        Update
    }

    /// <summary>The scoring scheme the terminals use.</summary>
    public enum ScoringMode
    {
        Diving,
        ArtisticSwimming
    }

    /// <summary>The RS-232 lock state a hub reports.</summary>
    public enum LockStatus
    {
        Locked,
        Unlocked,
        Lockout
    }

    /// <summary>Whether judges' hardware is connected.</summary>
    public enum JudgesHardwarePresence
    {
        NotPresent,
        Present,
        FullHardwareIsPresent
    }

    /// <summary>Kinds of device found on the judges' bus.</summary>
    public enum DeviceType
    {
        Unknown,
        Hub,
        Terminal,
        Judge,
        JudgingTerminal,
        Welvanix330,
        DiveMonitor
    }

    /// <summary>A device's place in a firmware update run.</summary>
    public enum UpdateStatus
    {
        Ignored,
        ReadyToUpdate,
        Starting,
        Notified,
        Updating,
        Done,
        Failure
    }
}
