/*
 * Code-behind for the order-setting view, which only loads its XAML-defined visual tree through
 * InitializeComponent and has no logic of its own.
 */
using System.Windows.Controls;
using Microsoft.Extensions.Logging;
using LanviTia.Gen7.Diving.OperationsModule.ViewModels;
using System.Windows;
using DragDrop = GongSolutions.Wpf.DragDrop;
using GongSolutions.Wpf.DragDrop;

namespace LanviTia.Gen7.Diving.OperationsModule.Views
{
    /// <summary>
    /// Interaction logic for SetDiverOrderView.xaml
    /// </summary>
    public partial class SetDiverOrderView : UserControl
    {
        public SetDiverOrderView()
        {
            InitializeComponent();
        }
    }
}
