using LanviTia.Gen7.Swimming.ServerCommon.EventArguments;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

/// <summary>
/// A start reported by the timing console (or its simulator), for race control.
/// </summary>
public class SwimStartEvent : PubSubEvent<SwimStartEventArgs>;
