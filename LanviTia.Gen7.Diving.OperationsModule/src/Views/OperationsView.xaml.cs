/*
 * Hosts the operations screen. The view-model overload first runs the parameterless constructor to
 * build the visual tree, then assigns the view model as DataContext so bindings resolve against
 * it.
 */
using System.ComponentModel.Design.Serialization;
using System.Windows.Controls;
using LanviTia.Gen7.Diving.OperationsModule.ViewModels;

namespace LanviTia.Gen7.Diving.OperationsModule.Views
{
    /// <summary>
    /// Interaction logic for OperationsView.xaml
    /// </summary>
    public partial class OperationsView : UserControl
    {
        public OperationsView()
        {
            InitializeComponent();
        }

        public OperationsView(OperationsViewModel vm) : this()
        {
            DataContext = vm;
        }
    }
}
