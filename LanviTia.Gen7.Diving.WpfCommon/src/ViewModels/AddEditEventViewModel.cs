/*
 * Backs a dialog for adding or editing a diving event, exposing the event itself plus option lists
 * and flags for binding. It listens to the event and its judge pattern, so choosing an event type,
 * synchro or high school DDs carries through to board, rounds and judge settings. A selection
 * index stands between the UI and the judge count, and two lookup arrays convert between them.
 * Automatic cuts and sub-events are edited in child dialogs, and their results are written back
 * only when the child confirms. Dispose detaches the handlers the constructor attaches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using Prism.Mvvm;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

public class AddEditEventViewModel : ConfirmationViewModelBase, IDisposable
{
    /// <summary>
    /// Indexed by judge count, giving the selection index that _judgeMapping maps back to that
    /// count: 1→0, 2→1, 3→2, 5→3, 7→4, 9→5, 11→6. Counts not in _judgeMapping (0, 4, 6, 8, 10) fall
    /// to 0, and a count above 11 is out of range.
    /// </summary>
    public static readonly int[] ReverseJudgeMapping =
    [
        0, 0, 1, 2, 0, 3, 0, 4, 0, 5, 0, 6
    ];

    private static readonly EnumToString EnumConverter = new();
    private readonly IDialogService _dialogService;
    private readonly DivingSettings _settings;
    /// <summary>
    /// Indexed by JudgeSelection and giving the judge count, so selection 4 means 7 judges.
    /// </summary>
    private readonly int[] _judgeMapping = [1, 2, 3, 5, 7, 9, 11];


    public AddEditEventViewModel(DivingEvent divingEvent, bool canEditScoring, DivingSettings settings,
        IDialogService dialogService)
    {
        Title = Resources.EventDetails;
        _divingEvent = divingEvent;
        _settings = settings;
        _dialogService = dialogService;
        // The bounds are selection indexes, not judge counts: synchro allows 4..6 (7, 9 or 11
        // judges), individual events allow 0..5 (1 to 9 judges).
        if (_divingEvent.IsSynchro)
        {
            MinimumJudgeMapping = 4;
            MaximumJudgeMapping = 6;
        }
        else
        {
            MinimumJudgeMapping = 0;
            MaximumJudgeMapping = 5;
        }
        // Set before the PropertyChanged handler below is attached, so the initial selection does
        // not write NumberOfJudges back to the event. The selection is not clamped to the bounds
        // here.
        JudgeSelection = ReverseJudgeMapping[divingEvent.JudgePattern.NumberOfJudges];
        PropertyChanged += AddEditEventViewModel_PropertyChanged;
        divingEvent.PropertyChanged += DivingEventOnPropertyChanged;
        divingEvent.JudgePattern.PropertyChanged += JudgePatternOnPropertyChanged;
        CanEditScoring = canEditScoring;
        // High school DDs rule out the platform board, so platform selection also depends on that
        // flag and is recomputed whenever it changes.
        CanSelectPlatform = CanEditScoring && !DivingEvent.UseHighSchoolDDs;
    }

    private bool _isDisposed;

    /// <summary>
    /// Value and label pairs for the board choice list; the list is static and shared by all
    /// instances.
    /// </summary>
    public static List<BoardDisplay> AvailableDivingBoards { get; } =
    [
        new(DivingBoard.OneMeter, Resources.OneMeterAbbrev),
        new(DivingBoard.ThreeMeter, Resources.ThreeMeterAbbrev),
        new(DivingBoard.Platform, Resources.Platform),
        new(DivingBoard.ComboSpringboard, Resources.ComboSpringboard),
    ];

    public static List<EventTypeDisplay> AvailableEventTypes { get; } =
    [
        new(EventType.OneMeter, Resources.OneMeterAbbrev),
        new(EventType.ThreeMeter, Resources.ThreeMeterAbbrev),
        new(EventType.Platform, Resources.Platform),
        new(EventType.OneMeterSynchro, Resources.OneMeterAbbrev + " " + Resources.Synchro),
        new(EventType.ThreeMeterSynchro, Resources.ThreeMeterAbbrev + " " + Resources.Synchro),
        new(EventType.PlatformSynchro, Resources.Platform + " " + Resources.Synchro),
        new(EventType.NfhsSixDive, Resources.Nfhs6Dive),
        new(EventType.NfhsElevenDive, Resources.Nfhs11Dive),
        new(EventType.ComboSpringboard, Resources.ComboSpringboard),
        new(EventType.Combined, "Combined"),
        new(EventType.Custom, Resources.Custom),
    ];

    public static List<GenderDisplay> AvailableGenders { get; } =
    [
        new(Gender.None, Resources.None),
        new(Gender.Boys, EnumConverter.GetString(Gender.Boys)),
        new(Gender.Girls, EnumConverter.GetString(Gender.Girls)),
        new(Gender.Mens, EnumConverter.GetString(Gender.Mens)),
        new(Gender.Womens, EnumConverter.GetString(Gender.Womens)),
        new(Gender.Mixed, EnumConverter.GetString(Gender.Mixed))
    ];

    public static List<RoundDisplay> AvailableRounds { get; } =
    [
        new(EventRound.None, Resources.None),
        new(EventRound.Prelims, EnumConverter.GetString(EventRound.Prelims)),
        new(EventRound.Semis, EnumConverter.GetString(EventRound.Semis)),
        new(EventRound.Finals, EnumConverter.GetString(EventRound.Finals)),
        new(EventRound.Consols, EnumConverter.GetString(EventRound.Consols))
    ];

    private bool _canEditCombinedEvents;

    public bool CanEditCombinedEvents
    {
        get => _canEditCombinedEvents;
        set => SetProperty(ref _canEditCombinedEvents, value);
    }

    private bool _canEditScoring;

    public bool CanEditScoring
    {
        get => _canEditScoring;
        set => SetProperty(ref _canEditScoring, value);
    }

    private bool _canSelectPlatform;

    public bool CanSelectPlatform
    {
        get => _canSelectPlatform;
        set => SetProperty(ref _canSelectPlatform, value);
    }

    private DivingEvent _divingEvent;

    public DivingEvent DivingEvent
    {
        get => _divingEvent;
        set => SetProperty(ref _divingEvent, value);
    }

    private DebouncedDelegateCommand _editAutomaticCutsCommand;

    /// <summary>
    /// Created on first access and cached, so bindings always see the same command instance.
    /// </summary>
    public DebouncedDelegateCommand EditAutomaticCutsCommand => _editAutomaticCutsCommand ??=
        new DebouncedDelegateCommand(EditAutomaticCuts);

    private bool _editMode;

    public bool EditMode
    {
        get => _editMode;
        set => SetProperty(ref _editMode, value);
    }

    private DebouncedDelegateCommand _editSubEventsCommand;

    public DebouncedDelegateCommand EditSubEventsCommand => _editSubEventsCommand ??=
        new DebouncedDelegateCommand(EditSubEvents, CanEditSubEvents).ObservesProperty(() => DivingEvent.EventType);

    private int _judgeSelection;

    public int JudgeSelection
    {
        get => _judgeSelection;
        set => SetProperty(ref _judgeSelection, value);
    }

    private int _maximumJudgeMapping;

    public int MaximumJudgeMapping
    {
        get => _maximumJudgeMapping;
        set => SetProperty(ref _maximumJudgeMapping, value);
    }

    private DateTime? _meetEndDate;

    public DateTime? MeetEndDate
    {
        get => _meetEndDate;
        set => SetProperty(ref _meetEndDate, value);
    }

    private DateTime? _meetStartDate;

    public DateTime? MeetStartDate
    {
        get => _meetStartDate;
        set => SetProperty(ref _meetStartDate, value);
    }

    private int _minimumJudgeMapping;

    public int MinimumJudgeMapping
    {
        get => _minimumJudgeMapping;
        set => SetProperty(ref _minimumJudgeMapping, value);
    }

    private bool _useAgeGroup;

    public bool UseAgeGroup
    {
        get => _useAgeGroup;
        set => SetProperty(ref _useAgeGroup, value);
    }

    private bool _useCustomAgeGroup;

    public bool UseCustomAgeGroup
    {
        get => _useCustomAgeGroup;
        set => SetProperty(ref _useCustomAgeGroup, value);
    }

    private bool _useHighCastouts;

    public bool UseHighCastouts
    {
        get => _useHighCastouts;
        set => SetProperty(ref _useHighCastouts, value);
    }

    private void AddEditEventViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Turns the selection index into a judge count, for example selection 3 gives 5 judges.
        // The write reaches JudgePatternOnPropertyChanged through the pattern's own change event.
        if (e.PropertyName == nameof(JudgeSelection))
        {
            _divingEvent.JudgePattern.NumberOfJudges = _judgeMapping[JudgeSelection];
        }
    }

    private bool CanEditSubEvents()
    {
        return DivingEvent.EventType == EventType.Combined;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Handlers are detached only on the explicit Dispose path. A finalizer call with false leaves
    /// the event objects alone, since they may already have been collected.
    /// </summary>
    private void Dispose(bool isDisposing)
    {
        if (!_isDisposed)
        {
            if (isDisposing)
            {
                _divingEvent.PropertyChanged -= DivingEventOnPropertyChanged;
                _divingEvent.JudgePattern.PropertyChanged -= JudgePatternOnPropertyChanged;
            }
        }

        _isDisposed = true;
    }

    private void DivingEventOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // A synchro switch resets the selection to the largest option for the new range: index 6
        // (11 judges) for synchro, index 5 (9 judges) otherwise. The new judge count then flows to
        // the judge pattern.
        if (e.PropertyName == nameof(DivingEvent.IsSynchro))
        {
            if (_divingEvent.IsSynchro)
            {
                MinimumJudgeMapping = 4;
                MaximumJudgeMapping = 6;
                JudgeSelection = 6;
            }
            else
            {
                MinimumJudgeMapping = 0;
                MaximumJudgeMapping = 5;
                JudgeSelection = 5;
            }

            if (JudgeSelection < MinimumJudgeMapping)
            {
                JudgeSelection = MinimumJudgeMapping;
            }

            if (JudgeSelection > MaximumJudgeMapping)
            {
                JudgeSelection = MaximumJudgeMapping;
            }
        }
        else if (e.PropertyName == nameof(DivingEvent.UseHighSchoolDDs))
        {
            CanSelectPlatform = CanEditScoring && !DivingEvent.UseHighSchoolDDs;
            // A platform board cannot stay selected once high school DDs are on, so it falls back
            // to the one-meter board.
            if (DivingEvent.UseHighSchoolDDs && DivingEvent.DivingBoard == DivingBoard.Platform)
            {
                DivingEvent.DivingBoard = DivingBoard.OneMeter;
            }
        }
        else if (e.PropertyName == nameof(DivingEvent.EventType))
        {
            UpdateEventFromEventType(_divingEvent, DivingEvent.EventType);
        }

        // Raised for every event property change, so bindings that go through DivingEvent refresh
        // even for properties not handled above.
        RaisePropertyChanged(nameof(DivingEvent));
    }

    private void EditAutomaticCuts()
    {
        EditAutomaticCutsViewModel vm = new()
        {
            CanEditScoring = CanEditScoring
        };
        // The dialog gets ShallowCopyEntity results sorted by AfterRound rather than the event's
        // own cut objects. Changes reach the event only through the callback's
        // CutDescriptionString.
        if (DivingEvent.CutDescriptions.Any())
        {
            vm.CutDescriptions.AddRange(
                DivingEvent.CutDescriptions
                    .OrderBy(cd => cd.AfterRound)
                    .Select(cd => cd.ShallowCopyEntity()));
        }
        else
        {
            // An event with no cuts yet starts the dialog with three preset cut descriptions.
            vm.CutDescriptions.Add(new CutDescription(3, 32, DiverOrder.High));
            vm.CutDescriptions.Add(new CutDescription(5, 20, DiverOrder.High));
            vm.CutDescriptions.Add(new CutDescription(8, 16, DiverOrder.Low));
        }

        _dialogService.ShowDialogFromViewModel(vm, EditAutomaticCutsCallback, false);
    }

    private void EditAutomaticCutsCallback(EditAutomaticCutsViewModel obj)
    {
        if (obj.Confirmed)
        {
            // Cuts are stored as one string, joined in AfterRound order with ';' between entries.
            // Cancelling leaves the existing string untouched.
            DivingEvent.CutDescriptionString = string.Join(';',
                obj.CutDescriptions.OrderBy(cd => cd.AfterRound).Select(c => c.ToString()));
        }
    }

    private void EditSubEvents()
    {
        // Events that came from meet management open the sub-event editor with both editing flags
        // off, whatever this view model allows.
        EditSubEventsViewModel vm = new()
        {
            CanEditScoring = !DivingEvent.FromMeetManagement && CanEditScoring,
            CanEditCombineEvents = !DivingEvent.FromMeetManagement && CanEditCombinedEvents
        };
        // A null SubEvents list gives the dialog an empty list, and the copies are shown sorted by
        // Order.
        vm.SubEvents.AddRange(DivingEvent.SubEvents?.Select(e => e.ShallowCopyEntity()).OrderBy(s => s.Order).ToList() ??
                              new List<SubEvent>());
        _dialogService.ShowDialogFromViewModel(vm, EditSubEventsCallback, true);
    }

    private void EditSubEventsCallback(EditSubEventsViewModel obj)
    {
        if (obj.Confirmed)
        {
            // The merge matches originals to edited copies by Id, and only Ids above zero can
            // match. Each matched copy is removed from the dialog's list, so what is left there is
            // new and gets appended. Example: originals with Ids 4 and 7, edited list holding 7
            // and a new entry with Id 0. Result: 4 removed, 7 updated in place, the new entry
            // added.
            List<SubEvent> removals = new();
            // Ensures a list exists before the merge, so the first confirmed edit works on an
            // event with no sub-events.
            DivingEvent.SubEvents ??= new();
            for (int i = 0; i < DivingEvent.SubEvents.Count; i++)
            {
                SubEvent originalSubEvent = DivingEvent.SubEvents[i];
                SubEvent subEvent = obj.SubEvents.FirstOrDefault(s =>
                    s.Id > 0 && s.Id == originalSubEvent.Id);
                // An original with no matching copy was deleted in the dialog. It is only recorded
                // here, because removing it inside the index loop would skip the next element.
                if (subEvent == null)
                {
                    removals.Add(originalSubEvent);
                    continue;
                }

                obj.SubEvents.Remove(subEvent);
                originalSubEvent.Order = subEvent.Order;
                originalSubEvent.DivingBoard = subEvent.DivingBoard;
                originalSubEvent.EventGender = subEvent.EventGender;
                originalSubEvent.NumberOfRounds = subEvent.NumberOfRounds;
                originalSubEvent.UpperAge = subEvent.UpperAge;
                originalSubEvent.LowerAge = subEvent.LowerAge;
                originalSubEvent.CustomAgeGroupString = subEvent.CustomAgeGroupString;
                originalSubEvent.IsSynchro = subEvent.IsSynchro;
                originalSubEvent.Tag = subEvent.Tag;
                originalSubEvent.EventRound = subEvent.EventRound;
                originalSubEvent.EventType = subEvent.EventType;
            }

            // Removals run after the append so the loop indexes above stay valid. An original with
            // Id 0 never matches, so it is removed and its edited copy comes back as a new entry.
            DivingEvent.SubEvents.AddRange(obj.SubEvents);
            foreach (SubEvent removeSubEvent in removals)
            {
                DivingEvent.SubEvents.Remove(removeSubEvent);
            }
        }
    }

    ~AddEditEventViewModel()
    {
        Dispose(false);
    }

    private void JudgePatternOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Re-raised for any judge pattern change, so bindings through DivingEvent pick up nested
        // judge settings.
        RaisePropertyChanged(nameof(DivingEvent));
        if (propertyChangedEventArgs.PropertyName == nameof(DivingEvent.JudgePattern.NumberOfJudges) &&
            DivingEvent.JudgePattern.NumberOfJudges == 7)
        {
            UseHighCastouts = true;
        }
    }

    /// <summary>
    /// Each property set here can re-enter DivingEventOnPropertyChanged when the event raises the
    /// change. The order matters: in the NFHS cases, JudgeSelection is set after IsSynchro, so it
    /// overrides any selection reset by the synchro handler. In the Platform case, a true high
    /// school default makes the high school handler replace the platform board with the one-meter
    /// board. Custom and any unlisted type leave the event unchanged.
    /// </summary>
    private void UpdateEventFromEventType(DivingEvent divingEvent, EventType eventType)
    {
        switch (eventType)
        {
            case EventType.OneMeter:
                divingEvent.DivingBoard = DivingBoard.OneMeter;
                divingEvent.IsSynchro = false;
                divingEvent.UseHighSchoolDDs = _settings.UseHighSchoolDDsByDefault;
                break;
            case EventType.ThreeMeter:
                divingEvent.DivingBoard = DivingBoard.ThreeMeter;
                divingEvent.IsSynchro = false;
                divingEvent.UseHighSchoolDDs = _settings.UseHighSchoolDDsByDefault;
                break;
            case EventType.Platform:
                divingEvent.DivingBoard = DivingBoard.Platform;
                divingEvent.IsSynchro = false;
                divingEvent.UseHighSchoolDDs = _settings.UseHighSchoolDDsByDefault;
                break;
            case EventType.OneMeterSynchro:
                divingEvent.DivingBoard = DivingBoard.OneMeter;
                divingEvent.IsSynchro = true;
                divingEvent.UseHighSchoolDDs = _settings.UseHighSchoolDDsByDefault;
                break;
            case EventType.ThreeMeterSynchro:
                divingEvent.DivingBoard = DivingBoard.ThreeMeter;
                divingEvent.IsSynchro = true;
                divingEvent.UseHighSchoolDDs = _settings.UseHighSchoolDDsByDefault;
                break;
            case EventType.PlatformSynchro:
                divingEvent.DivingBoard = DivingBoard.Platform;
                divingEvent.IsSynchro = true;
                divingEvent.UseHighSchoolDDs = _settings.UseHighSchoolDDsByDefault;
                break;
            case EventType.NfhsSixDive:
                divingEvent.DivingBoard = DivingBoard.OneMeter;
                divingEvent.IsSynchro = false;
                divingEvent.UseHighSchoolDDs = true;
                divingEvent.NumberOfRounds = 6;
                // ReverseJudgeMapping[3] is selection 2, so the six-dive event gets 3 judges.
                JudgeSelection = ReverseJudgeMapping[3];
                break;
            case EventType.NfhsElevenDive:
                divingEvent.DivingBoard = DivingBoard.OneMeter;
                divingEvent.IsSynchro = false;
                divingEvent.UseHighSchoolDDs = true;
                divingEvent.NumberOfRounds = 11;
                // ReverseJudgeMapping[7] is selection 4, which gives 7 judges and, through the
                // judge pattern handler, high castouts. Both flags are also set directly here.
                JudgeSelection = ReverseJudgeMapping[7];
                UseHighCastouts = true;
                divingEvent.JudgePattern.NumberOfScoresCastOut = 2;
                break;
            case EventType.ComboSpringboard:
                divingEvent.DivingBoard = DivingBoard.ComboSpringboard;
                divingEvent.IsSynchro = false;
                divingEvent.UseHighSchoolDDs = _settings.UseHighSchoolDDsByDefault;
                break;
            case EventType.Combined:
                divingEvent.DivingBoard = DivingBoard.OneMeter;
                divingEvent.IsSynchro = false;
                divingEvent.UseHighSchoolDDs = false;
                break;
        }
    }
}
