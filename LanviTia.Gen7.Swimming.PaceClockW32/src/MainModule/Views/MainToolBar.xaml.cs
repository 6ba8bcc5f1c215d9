/*
 * Code-behind for the main toolbar that loads its XAML and, when the container supplies a
 * MainToolBarViewModel, uses it as DataContext.
 */
using LanviTia.Gen7.Swimming.PaceClockW32.MainModule.ViewModels;
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.Views
{
    /// <summary>
    /// Interaction logic for MainToolBar.xaml
    /// </summary>
    public partial class MainToolBar : UserControl
    {
        public MainToolBar()
        {
            InitializeComponent();
        }

        public MainToolBar(MainToolBarViewModel vm) : this()
        {
            DataContext = vm;
        }
    }
}
