using System;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// This is the data that will go on the  RaceFinishedEvent event
/// </summary>
public record RaceFinishedEventInfo(Int32 CourseId, Boolean IsFinished);
