/*
 * Code-behind for the main view; the constructor taking a MainViewModel chains to the
 * parameterless one, then sets it as DataContext.
 */
using LanviTia.Gen7.Swimming.PaceClockW32.MainModule.ViewModels;
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.Views;

/// <summary>
/// Interaction logic for MainView.xaml
/// </summary>
public partial class MainView : UserControl
{
    public MainView()
    {
        InitializeComponent();
    }

	public MainView(MainViewModel vm) : this()
	{
		DataContext = vm;
	}
}
