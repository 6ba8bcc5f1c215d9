/*
 * Code-behind for the change workout view that only loads its XAML layout; no view model is
 * assigned here.
 */
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.Views
{
    /// <summary>
    /// Interaction logic for ChangeWorkoutView.xaml
    /// </summary>
    public partial class ChangeWorkoutView : UserControl
    {
        public ChangeWorkoutView()
        {
            InitializeComponent();
        }
    }
}
