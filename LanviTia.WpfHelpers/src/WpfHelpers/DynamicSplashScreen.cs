namespace LanviTia.WpfHelpers
{
    using System.Windows;

    /// <summary>
    /// Base of an application's splash window: frameless, centred on the screen, kept on top
    /// and out of the taskbar. The derived window supplies the content and the values it shows
    /// (status, version) as they change during start-up.
    /// </summary>
    public class DynamicSplashScreen : Window
    {
        public DynamicSplashScreen()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Topmost = true;
        }
    }
}
