/*
 * Code-behind for the run-event screen, linking judge award boxes with the view model and the
 * event aggregator. On load it subscribes, on the UI thread, to selected-judge changes and focuses
 * the award box with the matching judge number. Focus gained or lost by an award box is passed on
 * to the view model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Prism.Events;
using LanviTia.Gen7.Diving.RunEventModule.ViewModels;
using LanviTia.Gen7.Diving.WpfCommon.Controls;
using LanviTia.Gen7.Diving.WpfCommon.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.PubSubEvents;

namespace LanviTia.Gen7.Diving.RunEventModule.Views;

/// <summary>
/// Interaction logic for RunEventView.xaml
/// </summary>
public partial class RunEventView : UserControl
{
    private readonly Prism.Events.IEventAggregator? _eventAggregator;
    private readonly object _leaderboardLock = new();
    private readonly object _penaltyLock = new();

    public RunEventView()
    {
        InitializeComponent();

        //enable focus stuff for included view JudgesKeyboardView
        Loaded += OnLoaded;
    }

    /// <summary>
    /// This constructor has to be the one used, because OnLoaded dereferences _eventAggregator with
    /// ! and it stays null otherwise.
    /// </summary>
    public RunEventView(RunEventViewModel vm, IEventAggregator eventAggregator) : this()
    {
        _eventAggregator = eventAggregator;
        DataContext = vm;
        // Lets WPF bindings read these collections under the given locks, so they can be changed
        // off the UI thread.
        BindingOperations.EnableCollectionSynchronization(vm.PenaltyTypes, _penaltyLock);
        BindingOperations.EnableCollectionSynchronization(vm.LeaderBoard, _leaderboardLock);
    }

    private void GridSplitterLayoutUpdated(object sender, EventArgs e)
    {
        // NaN restores automatic width after the splitter moves, replacing the fixed 440 set on
        // load.
        DataGridLeaderboard.Width = double.NaN;
    }

    private void OnLoaded(object? sender, RoutedEventArgs e)
    {
        _eventAggregator!.GetEvent<SelectedJudgeChangedEvent>().Subscribe(SelectedJudgeChanged, ThreadOption.UIThread);
    }

    private void SelectedJudgeChanged(SelectedJustChangedEventArgs obj)
    {
        if (obj.JudgesAward is null) return;

        var textBox =
            this.FindVisualChildren<JudgeAwardBox>()
                .FirstOrDefault(jab => jab.JudgeNumber == obj.JudgesAward!.JudgeNumber);

        textBox?.Focus();
    }

    private void UIElement_OnGotFocus(object sender, RoutedEventArgs e)
    {
        if (DataContext is not RunEventViewModel vm) return;
        if (sender is not JudgeAwardBox jab) return;
        vm.JudgeGotFocus(jab);
    }

    private void UIElement_OnLostFocus(object sender, RoutedEventArgs e)
    {
        if (DataContext is not RunEventViewModel vm) return;
        if (sender is not JudgeAwardBox jab) return;
        vm.JudgeLostFocus(jab);
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        DataGridLeaderboard.Width = 440;
    }
}
