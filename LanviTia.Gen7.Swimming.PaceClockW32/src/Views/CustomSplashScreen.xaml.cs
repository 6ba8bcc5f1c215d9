namespace LanviTia.Gen7.Swimming.PaceClockW32.Views;

/// <summary>
/// CustomSplashScreen.xaml code behind.
/// </summary>
public partial class CustomSplashScreen
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CustomSplashScreen" /> class.
    /// </summary>
    public CustomSplashScreen()
    {
        // Loads the markup; the splash screen adds no behavior of its own.
        InitializeComponent();
    }
}
