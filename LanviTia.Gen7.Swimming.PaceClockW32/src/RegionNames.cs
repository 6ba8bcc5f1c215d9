namespace LanviTia.Gen7.Swimming.PaceClockW32;

/// <summary>
/// Names of the shell window's regions (ShellWindow.xaml).
/// </summary>
public static class RegionNames
{
    public const string MainRegion = "MainRegion";

    public const string QuickOptionsRegion = "QuickOptionsRegion";

    public const string ToolBarRegion = "ToolBarRegion";
}
