using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Immutable data related to a timing event. When the data is received via Serial, a single instance
/// of this record is created and sent via Prism events for the entire application to receive, so all
/// subscribers receive the same instance and know the information on every lane since it's a single
/// instance that comes over serial, and it can come at any time.
/// </summary>
/// <param name="CourseId">The 3-chan ID of the course this timing event is related to</param>
/// <param name="Lane">The additional lane data including the serial port and number, with the <see cref="Lane.LanePGs"/></param>
public record class LaneData(int CourseId, Lane Lane) : ICourseControl;
