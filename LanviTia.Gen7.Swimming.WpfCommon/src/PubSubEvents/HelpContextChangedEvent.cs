using LanviTia.WpfHelpOverlay;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.WpfCommon.PubSubEvents
{
    /// <summary>
    /// Payload of HelpContextChangedEvent: a view that becomes active (or inactive) adds (or
    /// removes) its help dictionary to the help overlay of the shell.
    /// </summary>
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
