/*
 * Prism pub-sub event with no payload; subscribers receive only the notification.
 */
using Prism.Events;

namespace LanviTia.Gen7.Diving.WpfCommon.PubSubEvents
{
	public class ReloadMeetsEvent : PubSubEvent
	{
	}
}
