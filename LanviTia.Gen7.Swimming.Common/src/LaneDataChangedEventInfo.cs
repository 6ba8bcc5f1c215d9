using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using JetBrains.Annotations;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Immutable data related to a timing event. When the data is received via Serial, a single instance
/// of this record is created and sent via Prism events for the entire application to receive, so all
/// subscribers receive the same instance and know the information on every lane since it's a single
/// instance that comes over serial, and it can come at any time.
/// </summary>
/// <param name="CourseId">The 3-chan ID of the course this timing event is related to</param>
/// <param name="Lane">The additional lane data including the serial port and number, with the <see cref="Lane.LanePGs"/></param>
/// <param name="SplitIndex">The index of the split that has changed. 0 = Start, 1 = First Split, 2 = Second Split,..., LengthsInDistance = End</param>
/// <param name="End">If the timing event happened at the start or the end of this lane for this timing event</param>
/// <param name="Flag">The different types of timing events whether it be a start or finish.</param>
/// <param name="RecordTag">If it was a personal best or record</param>
public record class LaneDataChangedEventInfo(int CourseId, Lane Lane, int SplitIndex, TimingEventEnd End, LaneDataChangeFlag Flag, [CanBeNull] string? RecordTag = null,
   bool IsButtonFinish = false, bool LatePad = false): LaneData(CourseId, Lane);
