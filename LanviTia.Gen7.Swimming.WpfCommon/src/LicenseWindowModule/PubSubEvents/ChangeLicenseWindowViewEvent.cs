using LanviTia.Gen7.Swimming.WpfCommon.LicenseWindowModule.Enums;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.WpfCommon.LicenseWindowModule.PubSubEvents;

/// <summary>
/// Switches the licensing window to another of its views (the licensed features, or offline
/// licensing).
/// </summary>
public class ChangeLicenseWindowViewEvent : PubSubEvent<LicenseWindowViewState>
{
}
