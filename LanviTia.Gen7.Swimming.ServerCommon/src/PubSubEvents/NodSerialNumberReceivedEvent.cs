using LanviTia.Gen7.Swimming.Common;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

/// <summary>
/// Prism pub/sub event delivering a NodSerialNumberReceivedEventInfo payload to subscribers.
/// </summary>
public class NodSerialNumberReceivedEvent : PubSubEvent<NodSerialNumberReceivedEventInfo>;
