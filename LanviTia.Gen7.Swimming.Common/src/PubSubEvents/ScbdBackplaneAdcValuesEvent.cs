using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Event fired when the SCBD has processed its ADC counts, and as part of its transmission header
    /// </summary>
    public class ScbdBackplaneAdcValuesEvent : PubSubEvent<SerialBackplaneAdcValuesEventInfo>
    {
    }
}
