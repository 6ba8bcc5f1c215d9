using System;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Which of a lane's backup buttons are to be discarded.
/// </summary>
public record SetLaneDiscardBackupEventInfo(int CourseId, int LaneNumber, bool ShouldDiscardA, bool ShouldDiscardB,
    bool ShouldDiscardC) : ICourseControl;

/// <summary>
/// A start was received from the end opposite the expected one; same fields as
/// StartWithoutResetEventInfo.
/// </summary>
public record StartFromWrongEndEventInfo(int CourseId, TimingEventEnd EventEnd, DateTime StartTime, uint AbsoluteTimeStamp);

/// <summary>
/// A start list of the session changed. Event and heat 0 mean the whole session's start lists.
/// </summary>
public record StartListUpdatedEventInfo(int SessionId, int EventNumber, int HeatNumber);

/// <summary>
/// A session's settings changed. The flags tell what must be reconfigured; ChangedSetting names a
/// single changed setting when there is one.
/// </summary>
public record SessionSettingsChangedEventInfo(int CourseId, int SessionId, bool HasScoreboardMappingChanged,
    bool SerialInDeckMappingChanged, bool SerialOnDeckMappingChanged, string ChangedSetting = null);

/// <summary>
/// Team scores received from the meet management program.
/// </summary>
public record TeamScoresUpdatedEventInfo(MeetMgmtTeamScores Scores);

/// <summary>
/// Complete event results received from the meet management program.
/// </summary>
public record CompleteResultsUpdatedEventInfo(MeetMgmtEventResults Results);
