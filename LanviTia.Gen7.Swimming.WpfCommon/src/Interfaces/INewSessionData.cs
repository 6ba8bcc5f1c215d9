using System;
using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.WpfCommon.Models;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

/// <summary>
/// What the new-session screen gathered for ClientRaceController.NewSession: a new meet or an
/// existing one, a new session (number, tag, start, pool course, serial course mapping, default
/// events) or an existing session.
/// </summary>
public interface INewSessionData
{
    bool CreateNewMeet { get; }

    bool CreateNewSession { get; }

    IEnumerable<DefaultEventSequenceItem> DefaultEventSequenceItems { get; }

    /// <summary>
    /// True when no session was chosen before, on the client's first start.
    /// </summary>
    bool FirstTime { get; }

    GoverningBody GoverningBody { get; }

    bool IsAddingDefaultEvents { get; }

    DateTime? MeetEndDate { get; }

    DateTime? MeetStartDate { get; }

    string NewMeetName { get; }

    /// <summary>
    /// The serial course configuration chosen for the session's course, if any.
    /// </summary>
    CourseMappingDto? SelectedCourseMapping { get; }

    AvailableCourse? SelectedLengthAndUnit { get; }

    SwimMeet? SelectedMeet { get; }

    Session? SelectedSession { get; }

    /// <summary>
    /// Null lets the next number after the meet's highest session be used.
    /// </summary>
    int? SessionNumber { get; }

    DateTime? SessionStartDateTime { get; }

    string? SessionTag { get; }

    bool UseExistingMeet { get; }

    bool UseExistingSession { get; }
}
