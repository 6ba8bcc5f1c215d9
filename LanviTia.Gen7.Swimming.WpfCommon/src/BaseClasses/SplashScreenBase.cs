using System.Windows;
using LanviTia.WpfHelpers;

namespace LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;

/// <summary>
/// Splash window shown by AppBase while the client starts; AppBase sets the version and copyright
/// text, which the derived window's markup binds to.
/// </summary>
public class SplashScreenBase : DynamicSplashScreen
{
    public static readonly DependencyProperty CopyrightProperty = DependencyProperty.Register(
        nameof(Copyright), typeof(string), typeof(SplashScreenBase), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty VersionProperty = DependencyProperty.Register(
        nameof(Version), typeof(string), typeof(SplashScreenBase), new PropertyMetadata(string.Empty));

    public SplashScreenBase()
    {
    }

    public string Copyright
    {
        get => (string)GetValue(CopyrightProperty);
        set => SetValue(CopyrightProperty, value);
    }

    public string Version
    {
        get => (string)GetValue(VersionProperty);
        set => SetValue(VersionProperty, value);
    }
}
