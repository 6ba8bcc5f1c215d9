using Prism.Events;

namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

/// <summary>
/// Prism event carrying a starting set number and pace-group number.
/// </summary>
public class PaceClockRequestNextSetEvent : PubSubEvent<(int startingSetNum, int startingPaceGroupNumInSet)>;
