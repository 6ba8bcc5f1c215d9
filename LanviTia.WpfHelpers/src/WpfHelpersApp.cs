namespace LanviTia
{
    using System.Windows;

    public partial class WpfHelpersApp : Application
    {
    }
}
