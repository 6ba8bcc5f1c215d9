/*
 * Prism pub/sub event whose payload is the text of an on-screen message.
 */
using Prism.Events;

namespace LanviTia.Gen7.Swimming.NetworkConfig.PubSubEvents;

public class ChangeOnScreenMessageEvent : PubSubEvent<string>
{
}
