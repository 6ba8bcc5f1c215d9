using LanviTia.Gen7.Swimming.ServerCommon.EventArguments;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

/// <summary>
/// A touch pad, button or relay take-off reported by the timing console (or its simulator), for race
/// control.
/// </summary>
public class SwimTimingEvent : PubSubEvent<SwimTimingEventArgs>;
