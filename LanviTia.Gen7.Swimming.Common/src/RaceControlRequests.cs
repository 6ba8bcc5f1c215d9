using System;
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

// Arguments of the ITimerSwimmingFunctions and ITimerSwimmingContextFunctions calls.

/// <summary>
/// Selects an event (by its database id) and a heat on the course. Heat 0 is refused by the server.
/// </summary>
public record SetCurrentEventHeatInfo(int CourseId, int EventId, int HeatNumber) : ICourseControl;

public record SetCurrentSessionInfo(int CourseId, int SessionId) : ICourseControl;

/// <summary>
/// A backup button time of a lane; TimingEventType tells which button (A, B or C). A null time
/// clears it.
/// </summary>
public record SetLaneBackupButtonTimeInfo(int CourseId, int LaneNumber, TimingEventType TimingEventType, TimeSpan? Time)
    : LaneInfo(CourseId, LaneNumber);

public record SetLaneFinishArmInfo(int CourseId, int LaneNumber) : LaneInfo(CourseId, LaneNumber);

/// <summary>
/// A hand-set finish time of a lane; a null time clears it.
/// </summary>
public record SetLaneFinishTimeInfo(int CourseId, int LaneNumber, TimeSpan? Time) : LaneInfo(CourseId, LaneNumber);

public record SetLaneMinusTouchInfo(int CourseId, int LaneNumber) : LaneInfo(CourseId, LaneNumber);

public record SetLanePlusTouchInfo(int CourseId, int LaneNumber) : LaneInfo(CourseId, LaneNumber);

public record SetLaneOnOffInfo(int CourseId, int LaneNumber, bool IsOn) : LaneInfo(CourseId, LaneNumber);

/// <summary>
/// The four team scores shown on the course's scoreboard.
/// </summary>
public record TeamScoresInfo(int CourseId, double Score1, double Score2, double Score3, double Score4) : ICourseControl;

public record WirelessScoreboardRssiModeInfo(bool TurnOn);

/// <summary>
/// Enabled turns start reaction on for backstroke races of the session.
/// </summary>
public record SetBackstrokeStartReactionInfo(int SessionId, bool Enabled);

/// <summary>
/// Swaps the home and guest score panels of a session; the event, heat, lengths and team scores
/// are sent again to the course's scoreboard so that it redraws.
/// </summary>
public record SetEventHeatHomeGuestSwapStateInfo(int SessionId, EventHeatHomeGuestSwapState SwapState, int CourseId,
    int EventNumber, int HeatNumber, int EventLengths, TeamScoresInfo TeamScores);

public record SetFalseStartInfo(int SessionId, int HeatId, bool FalseStart);

/// <summary>
/// One stage of an event sequence upload: Start opens it, each Continue adds Events, Done writes
/// them to the session. FromMm marks an upload from the meet management program.
/// </summary>
public record UpdateEventsSequenceForSessionInfo(int SessionId, IEnumerable<SwimEvent> Events, EventSequenceUpdateStage Stage,
    bool FromMm = false, bool NotifyClients = true);
