using System.Collections.Generic;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

/// <summary>
/// Prism pub/sub event whose payload is a list of bytes.
/// </summary>
public class PaceClockGroupStatusEvent : PubSubEvent<IList<byte>>;
