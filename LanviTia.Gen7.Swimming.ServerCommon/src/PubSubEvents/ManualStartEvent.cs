using Prism.Events;

namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

/// <summary>
/// Prism pub/sub event whose payload is a single boolean flag.
/// </summary>
public class ManualStartEvent : PubSubEvent<bool>;
