using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace LanviTia.Gen7.Swimming.PaceClockW32.Properties;

/// <summary>
/// Strongly typed resources.
/// </summary>
public class Resources
{
    private static ResourceManager? resourceMan;
    private static CultureInfo? resourceCulture;

    internal Resources()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ResourceManager ResourceManager =>
        resourceMan ??= new ResourceManager("LanviTia.Gen7.Swimming.PaceClockW32.Properties.Resources", typeof(Resources).Assembly);

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static CultureInfo? Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    public static byte[] LanviTia_Gen7_Client => (byte[])ResourceManager.GetObject("LanviTia_Gen7_Client", resourceCulture)!;

    public static string HelpMainEventHeatControl => ResourceManager.GetString("HelpMainEventHeatControl", resourceCulture)!;

    public static string HelpMainEventHeatControlKeywords => ResourceManager.GetString("HelpMainEventHeatControlKeywords", resourceCulture)!;

    public static string HelpMainEventHeatControlToolTip => ResourceManager.GetString("HelpMainEventHeatControlToolTip", resourceCulture)!;

    public static string HelpMainLaneNumbers => ResourceManager.GetString("HelpMainLaneNumbers", resourceCulture)!;

    public static string HelpMainLaneNumbersKeywords => ResourceManager.GetString("HelpMainLaneNumbersKeywords", resourceCulture)!;

    public static string HelpMainLaneNumbersToolTip => ResourceManager.GetString("HelpMainLaneNumbersToolTip", resourceCulture)!;

    public static string HelpMainThirdColumn => ResourceManager.GetString("HelpMainThirdColumn", resourceCulture)!;

    public static string HelpMainThirdColumnKeywords => ResourceManager.GetString("HelpMainThirdColumnKeywords", resourceCulture)!;

    public static string HelpMainThirdColumnToolTip => ResourceManager.GetString("HelpMainThirdColumnToolTip", resourceCulture)!;

    public static string HelpSettingsGeneralAnimations => ResourceManager.GetString("HelpSettingsGeneralAnimations", resourceCulture)!;

    public static string HelpSettingsGeneralAnimationsKeywords => ResourceManager.GetString("HelpSettingsGeneralAnimationsKeywords", resourceCulture)!;

    public static string HelpSettingsGeneralAnimationsToolTip => ResourceManager.GetString("HelpSettingsGeneralAnimationsToolTip", resourceCulture)!;

    public static string HelpShellAboutBox => ResourceManager.GetString("HelpShellAboutBox", resourceCulture)!;

    public static string HelpShellAboutBoxKeywords => ResourceManager.GetString("HelpShellAboutBoxKeywords", resourceCulture)!;

    public static string HelpShellAboutBoxToolTip => ResourceManager.GetString("HelpShellAboutBoxToolTip", resourceCulture)!;
}
