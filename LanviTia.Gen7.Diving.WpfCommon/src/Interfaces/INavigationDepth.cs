namespace LanviTia.Gen7.Diving.WpfCommon.Interfaces;

/// <summary>
/// How deep a screen sits in the navigation: meets 1, events 2, operations 3, run event 4.
/// </summary>
public interface INavigationDepth
{
    int NavigationDepth { get; }
}
