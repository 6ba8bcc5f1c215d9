using System.Windows.Controls;

namespace LanviTia.Gen7.Diving.RunEventModule.Views
{
    /// <summary>
    /// Interaction logic for PostJudgesCallView.xaml
    /// </summary>
    public partial class PostJudgesCallView : UserControl
    {
        /// <summary>
        /// Loads the XAML layout; without this call the panel shows nothing.
        /// </summary>
        public PostJudgesCallView() => InitializeComponent();
    }
}
