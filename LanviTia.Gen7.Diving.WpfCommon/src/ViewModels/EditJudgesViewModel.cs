/*
 * Backs a view for editing a diving event's judging: two judge panels, a referee, an assistant
 * referee and the rounds each panel covers. Every judge view model it holds is watched, and when a
 * judge's name changes, that judge's team is filled in from the first entry in PossibleJudges with
 * the same name. Rounds are stored as comma-separated strings. The readable round properties parse
 * typed text through ParseRangeString and record a validation error on bad input, so the raw text
 * can be shown back. CopyJudgesCommand copies names and teams from SelectedDivingEvent, and its
 * enabled state is refreshed from this object's own PropertyChanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data.Commands;
using Prism.Commands;
using Prism.Mvvm;

namespace LanviTia.Gen7.Diving.WpfCommon.ViewModels;

public class EditJudgesViewModel : ConfirmationViewModelBase
{
    #region Fields

    private JudgeViewModel _asstReferee;

    private DebouncedDelegateCommand _copyJudgesCommand;

    private List<DivingEvent> _divingEvents;

    /// <summary>
    /// Last text typed into ReadablePanelARoundsString, returned by its getter while that property
    /// has a validation error.
    /// </summary>
    private string _enteredPanelARoundsString;

    private string _enteredPanelBRoundsString;

    private NotifyingObservableCollection<JudgeViewModel> _panelAJudges;

    private string _panelARoundsString;

    private NotifyingObservableCollection<JudgeViewModel> _panelBJudges;

    private string _panelBRoundsString;

    private List<string> _possibleJudgeNames;

    private List<Judge> _possibleJudges;

    private JudgeViewModel _referee;

    private DivingEvent _selectedDivingEvent;

    #endregion

    /// <summary>
    /// Referee and AsstReferee are assigned through their setters so the team-lookup handlers get
    /// attached to the initial instances.
    /// </summary>
    public EditJudgesViewModel()
    {
        Title = Resources.EditJudges;

        Referee = new JudgeViewModel();
        AsstReferee = new JudgeViewModel();

        // Lets a change of SelectedDivingEvent re-evaluate whether CopyJudgesCommand can run.
        PropertyChanged += OnPropertyChanged;
    }


    #region Public Properties

    public JudgeViewModel AsstReferee
    {
        get => _asstReferee;
        set
        {
            // Unhooks the handler from the old instance before replacing it, so a discarded view
            // model no longer triggers team lookups; null is accepted and leaves nothing attached.
            if (value != _asstReferee)
            {
                if (_asstReferee != null)
                {
                    _asstReferee.PropertyChanged -= AsstRefereeOnPropertyChanged;
                }

                _asstReferee = value;

                if (_asstReferee != null)
                {
                    _asstReferee.PropertyChanged += AsstRefereeOnPropertyChanged;
                }

                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// Created lazily on first read; CanCopyJudges keeps it disabled until an event is selected.
    /// </summary>
    public DebouncedDelegateCommand CopyJudgesCommand => _copyJudgesCommand ??= new DebouncedDelegateCommand(CopyJudges, CanCopyJudges);

    public List<DivingEvent> DivingEvents
    {
        get => _divingEvents;
        set => SetProperty(ref _divingEvents, value);
    }

    public NotifyingObservableCollection<JudgeViewModel> PanelAJudges
    {
        get => _panelAJudges;
        set
        {
            // Same hook-swap pattern as AsstReferee, but on the collection's ItemChanged, which
            // reports the changed item's index and property name.
            if (value != _panelAJudges)
            {
                if (_panelAJudges != null)
                {
                    _panelAJudges.ItemChanged -= PanelAJudgesOnItemChanged;
                }

                _panelAJudges = value;

                if (_panelAJudges != null)
                {
                    _panelAJudges.ItemChanged += PanelAJudgesOnItemChanged;
                }

                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// Recomputed from PanelARoundsString on every read; for example "1, 3,4" splits into "1", "
    /// 3", "4", and int.Parse accepts the surrounding spaces, giving [1, 3, 4]. A blank string
    /// gives an empty list.
    /// </summary>
    [EntityExclusion]
    public ReadOnlyCollection<int> PanelARounds
    {
        get
        {
            if (string.IsNullOrWhiteSpace(PanelARoundsString))
            {
                return new ReadOnlyCollection<int>(new List<int>());
            }

            return new ReadOnlyCollection<int>(
                PanelARoundsString.Split(',').Select(int.Parse).ToList());
        }
        set
        {
            // Writes through PanelARoundsString, so change notification comes from that property;
            // [1, 3, 4] is stored as "1, 3, 4".
            PanelARoundsString = string.Join(", ", value);
        }
    }

    public string PanelARoundsString
    {
        get => _panelARoundsString;
        set => SetProperty(ref _panelARoundsString, value);
    }

    public NotifyingObservableCollection<JudgeViewModel> PanelBJudges
    {
        get => _panelBJudges;
        set
        {
            if (value != _panelBJudges)
            {
                if (_panelBJudges != null)
                {
                    _panelBJudges.ItemChanged -= PanelBJudgesOnItemChanged;
                }

                _panelBJudges = value;

                if (_panelBJudges != null)
                {
                    _panelBJudges.ItemChanged += PanelBJudgesOnItemChanged;
                }

                RaisePropertyChanged();
            }
        }
    }

    /// <summary>
    /// Same derivation as PanelARounds, over PanelBRoundsString.
    /// </summary>
    [EntityExclusion]
    public ReadOnlyCollection<int> PanelBRounds
    {
        get
        {
            if (string.IsNullOrWhiteSpace(PanelBRoundsString))
            {
                return new ReadOnlyCollection<int>(new List<int>());
            }
            return new ReadOnlyCollection<int>(PanelBRoundsString.Split(',').Select(int.Parse).ToList());
        }
        set
        {
            PanelBRoundsString = string.Join(", ", value);
        }
    }

    public string PanelBRoundsString
    {
        get => _panelBRoundsString;
        set => SetProperty(ref _panelBRoundsString, value);
    }

    public List<string> PossibleJudgeNames
    {
        get => _possibleJudgeNames;
        set => SetProperty(ref _possibleJudgeNames, value);
    }

    public List<Judge> PossibleJudges
    {
        get => _possibleJudges;
        set => SetProperty(ref _possibleJudges, value);
    }

    /// <summary>
    /// While an error is recorded, the getter echoes the user's raw text; otherwise it shows the
    /// normalized form of PanelARounds.
    /// </summary>
    [EntityExclusion]
    public string ReadablePanelARoundsString
    {
        get
        {
            if (_errorsContainer.GetErrors(nameof(ReadablePanelARoundsString)).Any())
            {
                return _enteredPanelARoundsString;
            }

            return FormatRange(PanelARounds);
        }
        set
        {
            _enteredPanelARoundsString = value;
            // On bad input such as "1,x", ParseRangeString records the error and returns an empty
            // list, so PanelARoundsString becomes "" while the getter keeps showing "1,x". Valid
            // input "1,2" reads back as "1, 2".
            PanelARounds = ParseRangeString(value, true);

            // Raised after parsing so bindings reread the getter against the updated error state.
            RaisePropertyChanged();
        }
    }

    [EntityExclusion]
    public string ReadablePanelBRoundsString
    {
        get
        {
            if (_errorsContainer.GetErrors(nameof(ReadablePanelBRoundsString)).Any())
            {
                return _enteredPanelBRoundsString;
            }

            return FormatRange(PanelBRounds);
        }
        set
        {
            _enteredPanelBRoundsString = value;
            PanelBRounds = ParseRangeString(value, false);

            RaisePropertyChanged();
        }
    }

    public JudgeViewModel Referee
    {
        get => _referee;
        set
        {
            if (value != _referee)
            {
                if (_referee != null)
                {
                    _referee.PropertyChanged -= RefereeOnPropertyChanged;
                }

                _referee = value;

                if (_referee != null)
                {
                    _referee.PropertyChanged += RefereeOnPropertyChanged;
                }

                RaisePropertyChanged();
            }
        }
    }

    public DivingEvent SelectedDivingEvent
    {
        get => _selectedDivingEvent;
        set => SetProperty(ref _selectedDivingEvent, value);
    }

    #endregion


    #region Event Handlers

    private void AsstRefereeOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Runs on every property change of the assistant referee and matches names with exact,
        // case-sensitive equality; unmatched names leave Team as it is.
        Judge judge = PossibleJudges.FirstOrDefault(j => j.Name == AsstReferee.Name);
        if (judge != null)
        {
            AsstReferee.Team = judge.Team;
        }
    }

    private bool CanCopyJudges()
    {
        return SelectedDivingEvent != null;
    }

    private void CopyJudges()
    {
        // Destination judges are matched by Number, not by position. Source judges with no
        // matching number are skipped, and unmatched destination judges keep their values.
        foreach (Judge sourceJudge in SelectedDivingEvent.PanelAJudges)
        {
            JudgeViewModel destPanelAJudge = PanelAJudges.FirstOrDefault(j => j.Number == sourceJudge.Number);

            if (destPanelAJudge != null)
            {
                // Setting Name first can fire ItemChanged and fill Team from PossibleJudges; the
                // next line then overwrites Team with the source event's team.
                destPanelAJudge.Name = sourceJudge.Name;
                destPanelAJudge.Team = sourceJudge.Team;
            }
        }

        foreach (Judge sourceJudge in SelectedDivingEvent.PanelBJudges)
        {
            JudgeViewModel destPanelBJudge = PanelBJudges.FirstOrDefault(j => j.Number == sourceJudge.Number);

            if (destPanelBJudge != null)
            {
                destPanelBJudge.Name = sourceJudge.Name;
                destPanelBJudge.Team = sourceJudge.Team;
            }
        }

        // Replaces both officials with new instances instead of updating them. Name is set in the
        // initializer before the setter attaches the handler, so no lookup runs and the source
        // team is kept.
        Referee = new JudgeViewModel { Name = SelectedDivingEvent.Referee.Name, Team = SelectedDivingEvent.Referee.Team };
        AsstReferee = new JudgeViewModel { Name = SelectedDivingEvent.AsstReferee.Name, Team = SelectedDivingEvent.AsstReferee.Team };
    }

    /// <summary>
    /// Uses the same ", " separator that the Rounds setters write.
    /// </summary>
    public static string FormatRange(ReadOnlyCollection<int> l)
    {
        return string.Join(", ", l);
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        if (propertyChangedEventArgs.PropertyName == nameof(SelectedDivingEvent))
        {
            // The command field is created lazily on first access of CopyJudgesCommand; before
            // that there is no command to notify.
            _copyJudgesCommand?.RaiseCanExecuteChanged();
        }
    }

    private void PanelAJudgesOnItemChanged(object sender, ItemChangedEventArgs args)
    {
        if (args.PropertyName == nameof(JudgeViewModel.Name))
        {
            // args.Index is used to read the changed judge back out of the panel collection.
            Judge judge = PossibleJudges.FirstOrDefault(j => j.Name == PanelAJudges[args.Index].Name);

            if (judge != null)
            {
                PanelAJudges[args.Index].Team = judge.Team;
            }
        }
    }

    private void PanelBJudgesOnItemChanged(object sender, ItemChangedEventArgs args)
    {
        if (args.PropertyName == nameof(JudgeViewModel.Name))
        {
            Judge judge = PossibleJudges.FirstOrDefault(j => j.Name == PanelBJudges[args.Index].Name);

            if (judge != null)
            {
                PanelBJudges[args.Index].Team = judge.Team;
            }
        }
    }

    #endregion

    /// <summary>
    /// Turns a comma-separated string into round numbers and records or clears the validation error
    /// on the matching readable property of panel A or panel B.
    /// </summary>
    public ReadOnlyCollection<int> ParseRangeString(string str, bool isPanelA)
    {
        var list = new ReadOnlyCollection<int>(new List<int>());
        // Clears any earlier error first, so valid input after a bad entry no longer echoes the
        // old raw text.
        _errorsContainer.ClearErrors(isPanelA ? nameof(ReadablePanelARoundsString) : nameof(ReadablePanelBRoundsString));
        try
        {
            // Blank input is valid and yields an empty list with no error.
            if (string.IsNullOrWhiteSpace(str))
            {
                return list;
            }

            list = new ReadOnlyCollection<int>(str.Split(',').Select(int.Parse).ToList());
        }
        catch (Exception ex)
        {
            // Catches any exception from parsing, whether a non-number ("a") or a value beyond int
            // range ("99999999999"), and reports it as one error.
            _errorsContainer.SetErrors(isPanelA ? nameof(ReadablePanelARoundsString) : nameof(ReadablePanelBRoundsString), new List<ValidationResult>
            {
                new ValidationResult("Invalid Format")
            });

            if (isPanelA)
            {
                _enteredPanelARoundsString = str;
            }
            else
            {
                _enteredPanelBRoundsString = str;
            }

            // On failure an empty list is returned, so the panel's stored rounds are cleared.
            return list;
        }

        return list;
    }

    private void RefereeOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Same name-to-team lookup as for the assistant referee, applied to the referee.
        Judge judge = PossibleJudges.FirstOrDefault(j => j.Name == Referee.Name);
        if (judge != null)
        {
            Referee.Team = judge.Team;
        }
    }
}
