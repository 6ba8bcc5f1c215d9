/*
 * Backs a dialog for adding or editing one diver's entry in a diving event: athlete and team,
 * synchro partner, sub-event, and an ordered sheet of dives. One PropertyChanged handler reacts to
 * the view model's own properties. It fills teams from a matching known athlete, grows the dive
 * list to the round count and, when a sub-event is picked, resets board levels and recomputes each
 * dive's degree of difficulty. A second handler watches single dives through the collection's
 * ItemChanged event and recomputes that dive's difficulty. Both paths then total the voluntary
 * difficulty and rerun CheckForErrors, which rebuilds the sheet errors the view shows while
 * ShowDiveSheetErrors is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text.RegularExpressions;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Diving.OperationsModule.ViewModels;

public class AddEditDiverViewModel : ConfirmationViewModelBase
{
    /// <summary>
    /// Set once in the constructor. It supplies the judge pattern for new dives and the event type
    /// CheckForErrors starts from. Its board, gender, synchro and high-school DD settings are used
    /// whenever no sub-event is selected.
    /// </summary>
    private readonly DivingEvent _divingEvent;
    private string _athlete;
    private int? _diveOrder;
    private NotifyingObservableCollection<Dive> _dives;
    /// <summary>
    /// CheckForErrors mutates this list in place and then swaps it for a copy, so bindings see a
    /// new instance after each check.
    /// </summary>
    private List<string> _diveSheetErrors;
    private bool _editMode;
    private bool _isHighSchool;
    private bool _isSynchro;
    private int _numberOfDives;
    /// <summary>
    /// Searched by display name, ignoring accents, on every Athlete or SynchroPartner change, so
    /// this list is expected to be assigned before either name is set.
    /// </summary>
    private List<Athlete> _possibleDivers;
    private List<string> _possibleDiversNames;
    private List<SubEvent> _possibleSubEvents;
    private string _schoolYear;
    private SubEvent _selectedSubEvent;
    private bool _showDiveB;
    private bool _showDiveSheetErrors;
    private bool _showSpringboardLevel;
    private bool _showTowerLevel;
    private bool _showVolCheckbox;
    private decimal? _startingScore;
    private string _synchroPartner;
    private string _synchroPartnerTeam;
    private string _team;
    /// <summary>
    /// Sum of the degree of difficulty of the dives marked voluntary; recomputed after a sub-event
    /// change or a relevant dive edit.
    /// </summary>
    private decimal _totalVolDD;
    private bool _isAlternate;

    /// <summary>
    /// Subscribes to its own PropertyChanged before other properties are set, so later assignments
    /// reach the handler. Athlete and Team are validated up front so their Required errors are
    /// recorded before the first OK refresh. ItemChanged is attached to the collection created
    /// here.
    /// </summary>
    public AddEditDiverViewModel(DivingEvent divingEvent)
    {
        _divingEvent = divingEvent;
        Title = Resources.DiverDetails;
        DiveSheetErrors = new List<string>();
        PropertyChanged += AddEditDiverViewModelPropertyChanged;
        ValidateProperty(Athlete, nameof(Athlete));
        ValidateProperty(Team, nameof(Team));
        OkCommand.RaiseCanExecuteChanged();
        Dives = new NotifyingObservableCollection<Dive>();
        Dives.ItemChanged += DivesOnItemChanged;
    }

    /// <summary>
    /// Validation goes through ValidateAndSetProperty; when that returns false the OK command is
    /// not refreshed.
    /// </summary>
    [Required]
    public string Athlete
    {
        get => _athlete;
        set
        {
            if (!ValidateAndSetProperty(ref _athlete, value)) return;
            OkCommand.RaiseCanExecuteChanged();
        }
    }
    public bool IsAlternate { get => _isAlternate; set => SetProperty(ref _isAlternate, value); }
    /// <summary>
    /// A new list is built on every read.
    /// </summary>
    public List<string> AvailableSchoolYears => new() { "FR", "SO", "JR", "SR" };

    public int? DiveOrder
    {
        get => _diveOrder;
        set => SetProperty(ref _diveOrder, value);
    }

    public NotifyingObservableCollection<Dive> Dives
    {
        // Created lazily if read before assignment, so the getter does not return null.
        get => _dives ??= new NotifyingObservableCollection<Dive>();
        set => SetProperty(ref _dives, value);
    }

    public List<string> DiveSheetErrors
    {
        get => _diveSheetErrors;
        set => SetProperty(ref _diveSheetErrors, value);
    }

    public DivingEvent DivingEvent => _divingEvent;

    public bool EditMode
    {
        get => _editMode;
        set => SetProperty(ref _editMode, value);
    }

    public bool IsHighSchool
    {
        get => _isHighSchool;
        set => SetProperty(ref _isHighSchool, value);
    }

    public bool IsSynchro
    {
        get => _isSynchro;
        set => SetProperty(ref _isSynchro, value);
    }

    public int NumberOfDives
    {
        get => _numberOfDives;
        set => SetProperty(ref _numberOfDives, value);
    }

    public List<Athlete> PossibleDivers
    {
        get => _possibleDivers;
        set => SetProperty(ref _possibleDivers, value);
    }

    public List<string> PossibleDiversNames
    {
        get => _possibleDiversNames;
        set => SetProperty(ref _possibleDiversNames, value);
    }

    public List<SubEvent> PossibleSubEvents
    {
        get => _possibleSubEvents;
        set => SetProperty(ref _possibleSubEvents, value);
    }

    public string SchoolYear
    {
        get => _schoolYear;
        set => SetProperty(ref _schoolYear, value);
    }

    public SubEvent SelectedSubEvent
    {
        get => _selectedSubEvent;
        set => SetProperty(ref _selectedSubEvent, value);
    }

    public bool ShowDiveB
    {
        get => _showDiveB;
        set => SetProperty(ref _showDiveB, value);
    }

    public bool ShowDiveSheetErrors
    {
        get => _showDiveSheetErrors;
        set => SetProperty(ref _showDiveSheetErrors, value);
    }

    public bool ShowSpringboardLevel
    {
        get => _showSpringboardLevel;
        set => SetProperty(ref _showSpringboardLevel, value);
    }

    public bool ShowTowerLevel
    {
        get => _showTowerLevel;
        set => SetProperty(ref _showTowerLevel, value);
    }

    public bool ShowVolCheckbox
    {
        get => _showVolCheckbox;
        set => SetProperty(ref _showVolCheckbox, value);
    }

    public decimal? StartingScore
    {
        get => _startingScore;
        set => SetProperty(ref _startingScore, value);
    }

    public string SynchroPartner
    {
        get => _synchroPartner;
        set => SetProperty(ref _synchroPartner, value);
    }

    public string SynchroPartnerTeam
    {
        get => _synchroPartnerTeam;
        set => SetProperty(ref _synchroPartnerTeam, value);
    }

    /// <summary>
    /// Same pattern as Athlete: required, and a successful validated set refreshes the OK command.
    /// The Athlete lookup also writes it.
    /// </summary>
    [Required]
    public string Team
    {
        get => _team;
        set
        {
            if (!ValidateAndSetProperty(ref _team, value)) return;
            OkCommand.RaiseCanExecuteChanged();
        }
    }

    public decimal TotalVolDD
    {
        get => _totalVolDD;
        set => SetProperty(ref _totalVolDD, value);
    }

    /// <summary>
    /// Dispatches on the changed property name. A branch that sets another property re-enters this
    /// handler with that name when the setter raises PropertyChanged; for example SelectedSubEvent
    /// sets NumberOfDives, which runs the dive-growing branch.
    /// </summary>
    private void AddEditDiverViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(Athlete))
        {
            // IsValid is re-announced because the Athlete validation result may have changed.
            RaisePropertyChanged(nameof(IsValid));
            // Matches on the on-screen name ignoring accents and takes the first match; with no
            // match, Team keeps whatever was typed.
            var possibleDiver = PossibleDivers.FirstOrDefault(a => NameFormatter.GetNameForScreen(a).EqualsIgnoringAccents(Athlete));
            if (possibleDiver != null)
            {
                Team = possibleDiver.Team.Name;
            }
        }
        else if (e.PropertyName == nameof(SynchroPartner))
        {
            // Same lookup as for Athlete, filling the partner's team instead.
            var possibleDiver = PossibleDivers.FirstOrDefault(a => NameFormatter.GetNameForScreen(a).EqualsIgnoringAccents(SynchroPartner));
            if (possibleDiver != null)
            {
                SynchroPartnerTeam = possibleDiver.Team.Name;
            }
        }
        else if (e.PropertyName == nameof(NumberOfDives))
        {
            // Only grows the sheet: when NumberOfDives drops, existing dives and their entries are
            // kept.
            if (Dives.Count < NumberOfDives)
            {
                while (Dives.Count < NumberOfDives)
                {
                    // New dives continue after the highest existing order, not after the count:
                    // orders 1, 2 and 5 give 6 next. An empty list starts at 1.
                    var diveOrder = Dives.Any() ? Dives.Max(d => d.Order) + 1 : 1;
                    // Any board other than combo springboard and platform keeps this default level.
                    var towerLevel = TowerLevel.OneMeter;
                    switch (_divingEvent.DivingBoard)
                    {
                        case DivingBoard.ComboSpringboard:
                            towerLevel = TowerLevel.OneMeter;
                            break;
                        case DivingBoard.Platform:
                            towerLevel = TowerLevel.ThreeMeter;
                            break;
                    }

                    // Each new dive takes the parent event's judge pattern, even when a sub-event
                    // is selected.
                    var newDive = new Dive(_divingEvent.JudgePattern) { Order = diveOrder, TowerLevel = towerLevel };
                    Dives.Add(newDive);
                }
            }
        }
        else if (e.PropertyName == nameof(SelectedSubEvent))
        {
            // A null selection changes nothing, so the earlier flags and dives stay as they were.
            if (SelectedSubEvent != null)
            {
                // The round count is set first, so the sheet has at least that many dives before
                // the loop below resets them.
                NumberOfDives = SelectedSubEvent.NumberOfRounds;

                IsSynchro = SelectedSubEvent.IsSynchro;

                // Six- and eleven-dive NFHS types turn on both the high-school flag and the
                // voluntary checkbox.
                IsHighSchool = SelectedSubEvent.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive;
                ShowTowerLevel = SelectedSubEvent.DivingBoard == DivingBoard.Platform;
                ShowSpringboardLevel = SelectedSubEvent.DivingBoard == DivingBoard.OneMeter;
                ShowVolCheckbox = SelectedSubEvent.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive;
                // Every dive's level is reset from the sub-event's board, overwriting any level
                // chosen by hand.
                foreach (var dive in Dives)
                {
                    var towerLevel = TowerLevel.OneMeter;
                    switch (SelectedSubEvent.DivingBoard)
                    {
                        case DivingBoard.ComboSpringboard:
                            towerLevel = TowerLevel.OneMeter;
                            break;
                        case DivingBoard.Platform:
                            towerLevel = TowerLevel.ThreeMeter;
                            break;
                    }

                    dive.TowerLevel = towerLevel;
                    // Dives without a number are skipped. The high-school DD table is used for
                    // NFHS sub-events or when the parent event asks for it.
                    if (!string.IsNullOrWhiteSpace(dive.DiveNumber))
                    {
                        dive.UpdateDegreeOfDifficulty(SelectedSubEvent.DivingBoard, SelectedSubEvent.EventGender == Gender.Mixed,
                            SelectedSubEvent.IsSynchro,
                            SelectedSubEvent.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive ||
                            _divingEvent.UseHighSchoolDDs);
                    }
                }

                // Computed once after all DD updates; for example, voluntary DDs of 1.6 and 2.0
                // give 3.6.
                TotalVolDD = Dives.Where(d => d.IsVoluntary).Sum(d => d.DegreeOfDifficulty);
                CheckForErrors();
            }
        }
    }

    /// <summary>
    /// Rebuilds the list from scratch each time, so only the current sheet's problems remain. Rules
    /// apply only to NFHS six- and eleven-dive types. For a combined event the selected sub-event's
    /// type decides, with a fallback to the event's own type when none is selected.
    /// </summary>
    private void CheckForErrors()
    {
        DiveSheetErrors.Clear();
        var eventType = _divingEvent.EventType == EventType.Combined && SelectedSubEvent != null ? SelectedSubEvent.EventType : _divingEvent.EventType;
        if (eventType is EventType.NfhsSixDive or EventType.NfhsElevenDive)
        {
            // Position letters are stripped before comparing, so 105B and 105C count as the same
            // dive and report a repeat. Blank numbers become empty strings, so two unfilled dives
            // also count as a repeat.
            var diveNumbers = Dives.Select(d => Regex.Replace(d.DiveNumber ?? string.Empty, "A|B|C|D", string.Empty, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)).ToList();
            if (diveNumbers.Distinct().Count() != diveNumbers.Count)
            {
                DiveSheetErrors.Add("No dive may be repeated");
            }

            // Collects dives whose DD is exactly 0.0 or 1.0 and lists their order numbers; dives 3
            // and 7 give "3, 7".
            var higherDifficultyDives = Dives.Where(d => d.DegreeOfDifficulty is 0.0M or 1.0M).ToList();
            if (higherDifficultyDives.Any())
            {
                var diveOrders = higherDifficultyDives.Select(d => d.Order.ToString());
                DiveSheetErrors.Add("All dives have valid NFHS DDs. Check dive(s): " + string.Join(", ", diveOrders));
            }

            var allGroups = new[] { 1, 2, 3, 4, 5 };

            if (eventType is EventType.NfhsElevenDive)
            {
                // Rounds are fixed by order. Orders 1 to 5 need 2 voluntary and 3 optional, 6 to 8
                // need 2 and 1, and 9 to 11 need 1 and 2, five voluntary in all. Dives outside
                // orders 1 to 11 fall in no round.
                var numberOfVoluntaryDivesInPrelims = Dives.Count(d => d.Order is >= 1 and <= 5 && d.IsVoluntary);
                var numberOfOptionalDivesInPrelims = Dives.Count(d => d.Order is >= 1 and <= 5 && !d.IsVoluntary);
                var numberOfVoluntaryDivesInSemis = Dives.Count(d => d.Order is >= 6 and <= 8 && d.IsVoluntary);
                var numberOfOptionalDivesInSemis = Dives.Count(d => d.Order is >= 6 and <= 8 && !d.IsVoluntary);
                var numberOfVoluntaryDivesInFinals = Dives.Count(d => d.Order is >= 9 and <= 11 && d.IsVoluntary);
                var numberOfOptionalDivesInFinals = Dives.Count(d => d.Order is >= 9 and <= 11 && !d.IsVoluntary);
                if (numberOfVoluntaryDivesInPrelims != 2 || numberOfOptionalDivesInPrelims != 3)
                {
                    DiveSheetErrors.Add("Incorrect number of voluntary and optional dives in prelims");
                }

                if (numberOfVoluntaryDivesInSemis != 2 || numberOfOptionalDivesInSemis != 1)
                {
                    DiveSheetErrors.Add("Incorrect number of voluntary and optional dives in semi-finals");
                }

                if (numberOfVoluntaryDivesInFinals != 1 || numberOfOptionalDivesInFinals != 2)
                {
                    DiveSheetErrors.Add("Incorrect number of voluntary and optional dives in finals");
                }

                // Voluntary dives across all rounds must cover groups 1 to 5. Missing group
                // numbers are turned into direction names for the message.
                var volGroups = Dives.Where(d => d.IsVoluntary).Select(d => d.GetDiveGroup()).Select(g => g).OrderBy(g => g).ToList();
                var missingVolGroups = allGroups.Except(volGroups).ToList();
                if (missingVolGroups.Any())
                {
                    var missingDirections = GetDiveGroupStrings(missingVolGroups);
                    DiveSheetErrors.Add("All five groups must be represented in voluntary dives. Missing " + string.Join(", ", missingDirections) + ".");
                }

                // Initialize a variable to store the sum of DD for voluntary dives
                var totalVoluntaryDD = Dives.Where(d => d.IsVoluntary).Sum(d => d.DegreeOfDifficulty);

                // Check if the total voluntary DD is less than or equal to 9
                if (totalVoluntaryDD > 9.0m)
                {
                    DiveSheetErrors.Add("Total Voluntary DD must not exceed 9.0.");
                }

                // Retrieve the groups of the first 8 dives and order them
                var optionalGroups = Dives.Where(d => d.Order <= 8).Select(d => d.GetDiveGroup()).Select(g => g).OrderBy(g => g).ToList();

                // Identify missing groups by comparing the expected groups list with the actual groups of the dives
                var missingOptionalGroups = allGroups.Except(optionalGroups).ToList();

                // Check if there are any missing groups
                if (missingOptionalGroups.Any())
                {
                    var missingDirections = GetDiveGroupStrings(missingOptionalGroups);
                    DiveSheetErrors.Add("All five groups must be represented in the the optional dives. Missing " + string.Join(", ", missingDirections) + ".");
                }

                // Selects the same dives as the optional-group check above, orders 1 to 8 of
                // either kind, so a missing group there produces both messages.
                var preliminiaryGroups = Dives.Where(d => d.Order <= 8).Select(d => d.GetDiveGroup()).Select(g => g).OrderBy(g => g).ToList();
                var missingPreliminaryGroups = allGroups.Except(preliminiaryGroups).ToList();
                if (missingPreliminaryGroups.Any())
                {
                    var missingDirections = GetDiveGroupStrings(missingPreliminaryGroups);
                    DiveSheetErrors.Add("All five groups must be represented in the first 8 rounds. Missing " + string.Join(", ", missingDirections) + ".");
                }

                // Retrieve the groups of the optional dives in the first 8 rounds and order them
                var optionalGroupsInFirst8 = Dives.Where(d => d.Order <= 8 && !d.IsVoluntary).Select(d => d.GetDiveGroup()).Select(g => g).OrderBy(g => g).ToList();

                // Only optional dives in orders 1 to 8 are compared; a group shared with a
                // voluntary dive does not count as a repeat.
                var duplicates = optionalGroupsInFirst8.Distinct().Count() != optionalGroupsInFirst8.Count;

                if (duplicates)
                {
                    DiveSheetErrors.Add("No optional group may be repeated in the first 8 rounds.");
                }
            }
            else if (eventType is EventType.NfhsSixDive)
            {
                // Fails both when no dive has order 1 and when that dive is not voluntary.
                var voluntaryOne = Dives.FirstOrDefault(d => d.Order == 1);
                if (voluntaryOne is not { IsVoluntary: true })
                {
                    DiveSheetErrors.Add("First dive must be declared voluntary.");
                }

                if (Dives.Any(d => d.Order != 1 && d.IsVoluntary))
                {
                    DiveSheetErrors.Add("Only first dive may be declared voluntary.");
                }

                // All dives are grouped, the voluntary first dive included, and one missing group
                // is allowed. Groups 1, 1, 2, 3, 4, 4 pass, while 1, 1, 2, 2, 3, 3 miss 4 and 5
                // and fail.
                var directions = Dives.Select(d => d.GetDiveGroup()).Select(g => g).OrderBy(g => g).ToList();
                var missingDirections = allGroups.Except(directions).ToList();
                if (missingDirections.Count > 1)
                {
                    DiveSheetErrors.Add("At least 4 different groups must be represented in the optional dives.");
                }
            }
        }

        // The list is cleared and refilled in place, then replaced by a copy so a change
        // notification is raised for DiveSheetErrors itself. This flag signals the view that
        // errors exist. Non-high-school events always end with an empty list.
        DiveSheetErrors = new List<string>(DiveSheetErrors);
        ShowDiveSheetErrors = DiveSheetErrors.Any();
    }


    /// <summary>
    /// Reacts only to a dive's number, level or voluntary flag. A blank number returns early, so
    /// the total and errors keep their previous values until a number is entered. When a sub-event
    /// is selected, its board, gender, synchro and type settings take priority over the event's.
    /// </summary>
    private void DivesOnItemChanged(object sender, ItemChangedEventArgs args)
    {
        if (args.PropertyName is nameof(Dive.DiveNumber) or nameof(Dive.TowerLevel) or nameof(Dive.IsVoluntary))
        {
            // args.Index locates the changed dive in the list that raised the event.
            var changedItem = (sender as IList<Dive>)[args.Index];
            if (string.IsNullOrWhiteSpace(changedItem.DiveNumber))
            {
                return;
            }

            if (SelectedSubEvent != null)
            {
                changedItem.UpdateDegreeOfDifficulty(SelectedSubEvent.DivingBoard, SelectedSubEvent.EventGender == Gender.Mixed, SelectedSubEvent.IsSynchro,
                    SelectedSubEvent.EventType is EventType.NfhsSixDive or EventType.NfhsElevenDive ||
                    _divingEvent.UseHighSchoolDDs);
            }
            else
            {
                changedItem.UpdateDegreeOfDifficulty(_divingEvent.DivingBoard, _divingEvent.EventGender == Gender.Mixed, _divingEvent.IsSynchro, _divingEvent.UseHighSchoolDDs);
            }

            TotalVolDD = Dives.Where(d => d.IsVoluntary).Sum(d => d.DegreeOfDifficulty);

            CheckForErrors();
        }
    }

    /// <summary>
    /// Maps group numbers 1 to 5 to localized direction names in input order. Any other number is
    /// dropped, so the result can be shorter than the input.
    /// </summary>
    private static List<string> GetDiveGroupStrings(List<int> groups)
    {
        var directions = new List<string>();
        foreach (var group in groups)
        {
            switch (group)
            {
                case 1:
                    directions.Add(Resources.Forward);
                    break;
                case 2:
                    directions.Add(Resources.Back);
                    break;
                case 3:
                    directions.Add(Resources.Reverse);
                    break;
                case 4:
                    directions.Add(Resources.Inward);
                    break;
                case 5:
                    directions.Add(Resources.Twisting);
                    break;
            }
        }

        return directions;
    }
}
