/*
 * Edits the ordered list of sub-events in a combined event. Assigning SubEvents hooks it to a view
 * sorted by Order and to change handlers. The commands add, remove and reorder items by rewriting
 * Order values, assuming they run 1, 2, 3 without gaps. After each change the handlers recompute
 * IsOk (every sub-event has more than zero rounds) and the ordering warning (round counts rise
 * along Order), and turn a chosen EventType into a board, synchro flag and, for the two NFHS
 * types, a round count.
 */
#nullable enable

using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.WpfHelpers.Data.Commands;
using MoreLinq;
using Prism.Commands;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

internal class EditSubEventsViewModel : WpfHelpers.BaseClasses.ConfirmationViewModelBase
{
    private DebouncedDelegateCommand _addSubEventCommand;
    private bool _canEditCombineEvents;

    private bool _canEditScoring;
    private DebouncedDelegateCommand<SubEvent> _moveDownCommand;
    private DebouncedDelegateCommand<SubEvent> _moveUpCommand;

    private DebouncedDelegateCommand<SubEvent> _removeSubEventCommand;

    private bool _showSubEventOrderingWarningMessage;
    private NotifyingObservableCollection<SubEvent> _subEvents;
    private ListCollectionView _subEventsView;

    /// <summary>
    /// An object initializer that sets SubEvents runs after this constructor, so it replaces this
    /// empty collection and builds a new view and new handlers for the one it is given.
    /// </summary>
    public EditSubEventsViewModel()
    {
        Title = Common.Properties.Resources.EditCombinedEvents;

        SubEvents = new NotifyingObservableCollection<SubEvent>();

        // Title tracks CanEditScoring through OnPropertyChanged.
        PropertyChanged += OnPropertyChanged;
    }

    /// <summary>
    /// ObservesProperty re-checks CanExecute whenever CanEditScoring changes, so adding stays
    /// enabled only while scoring can be edited.
    /// </summary>
    public DebouncedDelegateCommand AddSubEventCommand =>
        _addSubEventCommand ??= new DebouncedDelegateCommand(AddSubEvent, CanAddSubEvent)
            .ObservesProperty(() => CanEditScoring);

    /// <summary>
    /// The expression body builds a new list on every read, pairing each EventType with its
    /// localized label.
    /// </summary>
    public static List<EventTypeDisplay> AvailableEventTypes =>
    [
        new EventTypeDisplay(EventType.OneMeter, Common.Properties.Resources.OneMeterAbbrev),
        new EventTypeDisplay(EventType.ThreeMeter, Common.Properties.Resources.ThreeMeterAbbrev),
        new EventTypeDisplay(EventType.Platform, Common.Properties.Resources.Platform),
        new EventTypeDisplay(EventType.OneMeterSynchro,
            Common.Properties.Resources.OneMeterAbbrev + " " +
            Common.Properties.Resources.Synchro),
        new EventTypeDisplay(EventType.ThreeMeterSynchro,
            Common.Properties.Resources.ThreeMeterAbbrev + " " +
            Common.Properties.Resources.Synchro),
        new EventTypeDisplay(EventType.PlatformSynchro,
            Common.Properties.Resources.Platform + " " +
            Common.Properties.Resources.Synchro),
        new EventTypeDisplay(EventType.NfhsSixDive, Common.Properties.Resources.Nfhs6Dive),
        new EventTypeDisplay(EventType.NfhsElevenDive, Common.Properties.Resources.Nfhs11Dive),
        new EventTypeDisplay(EventType.ComboSpringboard, Common.Properties.Resources.ComboSpringboard)
    ];

    public bool CanEditCombineEvents
    {
        get => _canEditCombineEvents;
        set => SetProperty(ref _canEditCombineEvents, value);
    }

    public bool CanEditScoring
    {
        get => _canEditScoring;
        set => SetProperty(ref _canEditScoring, value);
    }

    /// <summary>
    /// These two commands observe no properties; the collection and item handlers refresh their
    /// CanExecute when Order values or the item count change.
    /// </summary>
    public DebouncedDelegateCommand<SubEvent> MoveDownCommand =>
        _moveDownCommand ??= new DebouncedDelegateCommand<SubEvent>(MoveDown, CanMoveDown);

    public DebouncedDelegateCommand<SubEvent> MoveUpCommand =>
        _moveUpCommand ??= new DebouncedDelegateCommand<SubEvent>(MoveUp, CanMoveUp);

    /// <summary>
    /// Removal needs both flags, and observing both re-checks it when either one changes.
    /// </summary>
    public DebouncedDelegateCommand<SubEvent> RemoveSubEventCommand =>
        _removeSubEventCommand ??= new DebouncedDelegateCommand<SubEvent>(RemoveSubEvent, CanRemoveSubEvent)
            .ObservesProperty(() => CanEditScoring)
            .ObservesProperty(() => CanEditCombineEvents);

    public bool ShowSubEventOrderingWarningMessage
    {
        get => _showSubEventOrderingWarningMessage;
        set => SetProperty(ref _showSubEventOrderingWarningMessage, value);
    }

    public NotifyingObservableCollection<SubEvent> SubEvents
    {
        get => _subEvents;
        init
        {
            SetProperty(ref _subEvents, value);

            if (SubEvents is not null)
            {
                SubEventsView = new ListCollectionView(SubEvents);

                // The view orders items by Order, whatever their position in the collection. Moves
                // change only Order, so they must call Refresh to re-sort.
                SubEventsView.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));
                SubEvents.ItemChanged += SubEventsOnItemChanged;
                SubEvents.CollectionChanged += SubEventsOnCollectionChanged;

                SubEvents.ForEach(s => s.Validate());
                // On an empty collection All returns true, so IsOk starts true.
                IsOk = SubEvents.All(s => s.NumberOfRounds > 0);
            }
        }
    }

    public ListCollectionView SubEventsView
    {
        get => _subEventsView;
        set => SetProperty(ref _subEventsView, value);
    }

    private void AddSubEvent()
    {
        // The new item goes after the current highest Order: orders 1, 2, 3 give 4. An empty list
        // falls back to a dummy with Order 0, so the first item gets 1.
        var model = new SubEvent { Order = SubEvents.DefaultIfEmpty(new SubEvent { Order = 0 }).Max(e => e.Order) + 1 };

        // Zero rounds makes IsOk false until the user enters a round count.
        model.NumberOfRounds = 0;
        model.Validate();
        SubEvents.Add(model);
    }

    private bool CanAddSubEvent() => CanEditScoring;

    private bool CanMoveDown(SubEvent parameter)
    {
        var order = parameter.Order;
        // Only the item with the highest Order cannot move down. An empty list compares against 0.
        return order < SubEvents.DefaultIfEmpty(new SubEvent { Order = 0 }).Max(e => e.Order);
    }

    /// <summary>
    /// Order 1 is taken as the top, so this relies on numbering starting at 1.
    /// </summary>
    private bool CanMoveUp(SubEvent parameter) => parameter.Order > 1;

    private bool CanRemoveSubEvent(SubEvent parameter) => CanEditScoring && CanEditCombineEvents;

    /// <summary>
    /// Returns false as soon as a sub-event has more rounds than the one before it in Order. Rounds
    /// 11, 6, 6 pass; rounds 6, 11 fail. Starting from int.MaxValue means the first item never
    /// fails.
    /// </summary>
    private bool CheckSubEventOrderingIsGood()
    {
        var lastRoundCount = int.MaxValue;

        foreach (var subEvent in SubEvents.OrderBy(s => s.Order))
        {
            if (subEvent.NumberOfRounds > lastRoundCount)
            {
                return false;
            }

            lastRoundCount = subEvent.NumberOfRounds;
        }

        return true;
    }

    /// <summary>
    /// Swaps Order with the item numbered one higher: parameter 2 and neighbour 3 become 3 and 2.
    /// If no such item exists, nothing changes.
    /// </summary>
    private void MoveDown(SubEvent parameter)
    {
        var previousEvent = SubEvents.FirstOrDefault(s => s.Order == parameter.Order + 1);
        if (previousEvent != null)
        {
            parameter.Order++;
            previousEvent.Order--;
            SubEventsView.Refresh();
        }
    }

    private void MoveUp(SubEvent parameter)
    {
        var previousEvent = SubEvents.FirstOrDefault(s => s.Order == parameter.Order - 1);
        if (previousEvent != null)
        {
            parameter.Order--;
            previousEvent.Order++;
            SubEventsView.Refresh();
        }
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(CanEditScoring))
        {
            // The read-only title is used whenever scoring cannot be edited.
            Title = CanEditScoring ? Common.Properties.Resources.EditCombinedEvents : Common.Properties.Resources.CombinedEvents;
        }
    }

    /// <summary>
    /// Items after the removed one move up by one Order so no gap remains.
    /// </summary>
    private void RemoveSubEvent(SubEvent parameter)
    {
        // Later items shift only when the item was really in the collection, and they shift based
        // on its old Order. Removing 2 from 1, 2, 3, 4 leaves 1, 2, 3.
        if (SubEvents.Remove(parameter))
        {
            SubEvents.Where(s => s.Order > parameter.Order).ForEach(s => s.Order--);
        }
    }

    private void SubEventsOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Adding or removing items changes the highest Order, which decides whether MoveDown is
        // enabled.
        MoveUpCommand.RaiseCanExecuteChanged();
        MoveDownCommand.RaiseCanExecuteChanged();

        // Additions are validated here; IsOk and the ordering warning follow every change.
        if (e.NewItems?.Count > 0)
        {
            foreach (var newItem in e.NewItems)
            {
                (newItem as SubEvent)?.Validate();
            }
        }

        IsOk = SubEvents.All(s => s.NumberOfRounds > 0);
        ShowSubEventOrderingWarningMessage = !CheckSubEventOrderingIsGood();
    }

    /// <summary>
    /// Routes item property changes by name. Only Order, NumberOfRounds and EventType are handled;
    /// other properties are ignored.
    /// </summary>
    private void SubEventsOnItemChanged(object? sender, ItemChangedEventArgs e)
    {
        if (e.PropertyName == nameof(SubEvent.Order))
        {
            // A changed Order can change which items are first and last, so both move commands are
            // re-checked.
            MoveUpCommand.RaiseCanExecuteChanged();
            MoveDownCommand.RaiseCanExecuteChanged();
            ShowSubEventOrderingWarningMessage = !CheckSubEventOrderingIsGood();
        }
        else if (e.PropertyName == nameof(SubEvent.NumberOfRounds))
        {
            ShowSubEventOrderingWarningMessage = !CheckSubEventOrderingIsGood();

            IsOk = SubEvents.All(s => s.NumberOfRounds > 0);
        }
        else if (e.PropertyName == nameof(SubEvent.EventType)
                 && e.Index >= 0
                 && e.Index < SubEvents.Count)
        {
            // e.Index is a position in SubEvents, not an Order value. An index out of range is
            // ignored by the guard above.
            var subEvent = SubEvents[e.Index];

            // An EventType not listed below leaves the sub-event unchanged. Only the two NFHS
            // types set NumberOfRounds; every other case keeps the round count the user entered.
            switch (subEvent.EventType)
            {
                case EventType.OneMeter:
                    subEvent.DivingBoard = DivingBoard.OneMeter;
                    subEvent.IsSynchro = false;
                    break;

                case EventType.ThreeMeter:
                    subEvent.DivingBoard = DivingBoard.ThreeMeter;
                    subEvent.IsSynchro = false;
                    break;

                case EventType.Platform:
                    subEvent.DivingBoard = DivingBoard.Platform;
                    subEvent.IsSynchro = false;
                    break;

                case EventType.OneMeterSynchro:
                    subEvent.DivingBoard = DivingBoard.OneMeter;
                    subEvent.IsSynchro = true;
                    break;

                case EventType.ThreeMeterSynchro:
                    subEvent.DivingBoard = DivingBoard.ThreeMeter;
                    subEvent.IsSynchro = true;
                    break;

                case EventType.PlatformSynchro:
                    subEvent.DivingBoard = DivingBoard.Platform;
                    subEvent.IsSynchro = true;
                    break;

                case EventType.NfhsSixDive:
                    subEvent.DivingBoard = DivingBoard.OneMeter;
                    subEvent.IsSynchro = false;
                    subEvent.NumberOfRounds = 6;
                    break;

                case EventType.NfhsElevenDive:
                    subEvent.DivingBoard = DivingBoard.OneMeter;
                    subEvent.IsSynchro = false;
                    subEvent.NumberOfRounds = 11;
                    break;

                case EventType.ComboSpringboard:
                    subEvent.DivingBoard = DivingBoard.ComboSpringboard;
                    subEvent.IsSynchro = false;
                    break;
            }
        }
    }
}
