using LanviTia.JudgesControlData;
using Prism.Events;

namespace LanviTia.Gen7.Diving.Common.Events
{
    /// <summary>Judges' hardware was connected or removed.</summary>
    public class JudgesPresenceChangedEvent : PubSubEvent<JudgesHardwarePresence>
    {
    }

    /// <summary>The user chose another language; the payload is its two-letter code.</summary>
    public class SetLanguageEvent : PubSubEvent<string>
    {
    }
}
