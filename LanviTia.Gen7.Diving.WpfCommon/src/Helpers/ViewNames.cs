namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

/// <summary>
/// The views registered for navigation in "MainRegion"; each is registered under its own name,
/// so callers navigate with nameof(ViewNames.X).
/// </summary>
public enum ViewNames
{
    MeetsView,
    EventsView,
    OperationsView,
    RunEventView
}
