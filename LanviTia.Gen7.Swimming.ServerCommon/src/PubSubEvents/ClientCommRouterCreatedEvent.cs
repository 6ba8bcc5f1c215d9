/*
 * Prism pub/sub event carrying no payload; subscribers are only notified.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;

public class ClientCommRouterCreatedEvent : PubSubEvent;
