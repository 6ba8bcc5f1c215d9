using System;
using System.Windows;
using LanviTia.WpfHelpers;

namespace LanviTia.Gen7.Diving.Views;

/// <summary>
/// Interaction logic for SplashScreen.xaml
/// </summary>
public partial class SplashScreen : DynamicSplashScreen
{
    public static readonly DependencyProperty CurrentStatusProperty =
        DependencyProperty.Register(nameof(CurrentStatus), typeof(string), typeof(SplashScreen),
            new UIPropertyMetadata(null));

    public static readonly DependencyProperty VersionProperty =
        DependencyProperty.Register(nameof(Version), typeof(string), typeof(SplashScreen), new UIPropertyMetadata(null));

    public static readonly DependencyProperty CopyrightProperty = DependencyProperty.Register(
        nameof(Copyright), typeof(string), typeof(SplashScreen), new PropertyMetadata(null));

    /// <summary>
    /// Defaults to false, and the constructor overwrites it right away.
    /// </summary>
    public static readonly DependencyProperty ShowBadgeProperty = DependencyProperty.Register(
        nameof(ShowBadge), typeof(bool), typeof(SplashScreen), new PropertyMetadata(false));

    public SplashScreen()
    {
        InitializeComponent();
        // True only when the current local time falls inside a fixed calendar-year window written
        // here; at any other time the badge flag is false.
        ShowBadge = DateTime.Now >= new DateTime(2022, 1, 1) && DateTime.Now <= new DateTime(2022, 12, 31);
    }

    /// <summary>
    /// These CLR wrappers only forward to GetValue and SetValue; bindings set the dependency
    /// properties directly and bypass them.
    /// </summary>
    public string Copyright
    {
        get => (string)GetValue(CopyrightProperty);
        set => SetValue(CopyrightProperty, value);
    }

    public string CurrentStatus
    {
        get => (string)GetValue(CurrentStatusProperty);
        set => SetValue(CurrentStatusProperty, value);
    }

    public bool ShowBadge
    {
        get => (bool)GetValue(ShowBadgeProperty);
        set => SetValue(ShowBadgeProperty, value);
    }

    public string Version
    {
        get => (string)GetValue(VersionProperty);
        set => SetValue(VersionProperty, value);
    }
}
