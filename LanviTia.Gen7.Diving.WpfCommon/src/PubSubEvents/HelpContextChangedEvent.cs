/*
 * Defines a Prism pub-sub event whose payload carries an active flag, a HelpDictionary and a view
 * name, passed together through the event aggregator.
 */
using Prism.Events;
using LanviTia.WpfHelpOverlay;

namespace LanviTia.Gen7.Diving.WpfCommon.PubSubEvents
{
	public class HelpContextChangedEventArgs
	{
		public HelpContextChangedEventArgs(bool isActive, HelpDictionary helpDictionary, string viewName)
		{
			IsActive = isActive;
			HelpDictionary = helpDictionary;
			ViewName = viewName;
		}

		public HelpDictionary HelpDictionary { get; set; }
		public bool IsActive { get; set; }
		public string ViewName { get; set; }
	}

	public class HelpContextChangedEvent : PubSubEvent<HelpContextChangedEventArgs>
	{
	}
}
