using Prism.Events;

namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

/// <summary>
/// Prism pub/sub event carrying one boolean that subscribers receive unchanged.
/// </summary>
public class SetTimingEventsEnabledEvent : PubSubEvent<bool>;
