/*
 * Code-behind for the quick options view; the view model constructor first runs
 * InitializeComponent through this(), then assigns the QuickOptionsViewModel as DataContext.
 */
using LanviTia.Gen7.Swimming.PaceClockW32.MainModule.ViewModels;
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.Views
{
    /// <summary>
    /// Interaction logic for QuickOptionsView.xaml
    /// </summary>
    public partial class QuickOptionsView : UserControl
    {
        public QuickOptionsView()
        {
            InitializeComponent();
        }

        public QuickOptionsView(QuickOptionsViewModel vm) : this()
        {
            DataContext = vm;
        }
    }
}
