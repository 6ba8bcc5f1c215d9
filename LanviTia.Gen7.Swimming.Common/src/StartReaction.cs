using System;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// The reaction time taken at the start for one lane; null when the lane has none. Clients
/// deconstruct it as (laneNumber, time).
/// </summary>
public record StartReaction(int LaneNumber, TimeSpan? StartReactionTime);
