/*
 * Drives the meet list screen. It loads all meets with their events and teams from a repository
 * and shows them through a sorted, filtered collection view. It opens add, edit and delete dialogs
 * whose callbacks write to the database, back it up and reload the list. Choosing a meet stores
 * its Id in DataAccessHelpers, publishes ChangeMeetEvent and navigates to EventsView. The
 * navigation hooks clear the current meet on arrival, keep a ReloadMeetsEvent subscription only
 * while the view is shown, and publish help context changes; the first arrival also checks
 * firmware versions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;

using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.WpfCommon;
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.Gen7.Diving.WpfCommon.PubSubEvents;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using LanviTia.WpfHelpOverlay;

using Microsoft.Extensions.Logging;

using Prism.Events;
using Prism.Ioc;
using Prism.Regions;

namespace LanviTia.Gen7.Diving.MeetsModule.ViewModels;

public class MeetsViewModel : ModelBase, INavigationAware, INavigationDepth
{
  private readonly IContainerProvider _containerProvider;
  private readonly IDialogService _dialogService;
  private readonly IEventAggregator _eventAggregator;
  private readonly ILogger<MeetsViewModel> _logger;
  private readonly IRegionManager _regionManager;
  private DebouncedDelegateCommand? _addNewMeetCommand;
  private DebouncedDelegateCommand? _deleteMeetCommand;
  private DebouncedDelegateCommand? _editMeetCommand;
  /// <summary>
  /// Set to false on the first navigation, so the firmware check runs once per view model instance.
  /// </summary>
  private bool _firstTime = true;
  private HelpDictionary _helpDictionary = new();
  private NotifyingObservableCollection<DivingMeet> _meets = new();
  private ICollectionView? _meetsView;
  private IRegionNavigationService _navigationService;
  private DebouncedDelegateCommand? _refreshMeetListCommand;
  private DivingMeet? _selectedMeet;
  private bool _showArchive;
  private DebouncedDelegateCommand? _showPeopleCommand;
  private DebouncedDelegateCommand? _useSelectedMeetCommand;

  public MeetsViewModel(IRegionManager regionManager, IContainerProvider containerProvider,
                        ILogger<MeetsViewModel> logger, IEventAggregator eventAggregator, IDialogService dialogService)
  {
    _regionManager    = regionManager;
    _containerProvider = containerProvider;
    _logger            = logger;
    _eventAggregator   = eventAggregator;
    _dialogService     = dialogService;

    // Listens to its own changes so that command states are requeried and the view is re-filtered.
    PropertyChanged += MeetsViewModelPropertyChanged;
  }

  public DebouncedDelegateCommand AddNewMeetCommand =>
    _addNewMeetCommand ??= new DebouncedDelegateCommand(AddNewMeet);

  public DebouncedDelegateCommand DeleteMeetCommand =>
    _deleteMeetCommand ??= new DebouncedDelegateCommand(DeleteMeet, IsMeetSelected);

  public DebouncedDelegateCommand EditMeetCommand =>
    _editMeetCommand ??= new DebouncedDelegateCommand(EditMeet, IsMeetSelected);

  public HelpDictionary HelpDictionary
  {
    get => _helpDictionary;
    set => SetProperty(ref _helpDictionary, value);
  }

  public NotifyingObservableCollection<DivingMeet> Meets
  {
    get => _meets;
    set => SetProperty(ref _meets, value);
  }

  public ICollectionView? MeetsView
  {
    get => _meetsView;
    set => SetProperty(ref _meetsView, value);
  }

  public DebouncedDelegateCommand RefreshMeetListCommand =>
    _refreshMeetListCommand ??= new DebouncedDelegateCommand(RefreshMeetList);

  public DivingMeet? SelectedMeet
  {
    get => _selectedMeet;
    set => SetProperty(ref _selectedMeet, value);
  }

  public bool ShowArchive
  {
    get => _showArchive;
    set => SetProperty(ref _showArchive, value);
  }

  public DebouncedDelegateCommand ShowPeopleCommand =>
    _showPeopleCommand ??= new DebouncedDelegateCommand(ShowPeople);

  public DebouncedDelegateCommand UseSelectedMeetCommand =>
    _useSelectedMeetCommand ??= new DebouncedDelegateCommand(UseSelectedMeet);

  /// <summary>
  /// Returning true lets Prism reuse this instance on every navigation to the view instead of
  /// creating a new one.
  /// </summary>
  public bool IsNavigationTarget(NavigationContext navigationContext) => true;

  public void OnNavigatedFrom(NavigationContext navigationContext)
  {
    // Pairs with the Subscribe at the end of OnNavigatedTo, so reload requests are handled only
    // while this view is active.
    _eventAggregator.GetEvent<ReloadMeetsEvent>().Unsubscribe(RefreshMeetList);
    // The flag is false on leaving and true on arrival, matching whether this view's help applies.
    _eventAggregator.GetEvent<HelpContextChangedEvent>()
                    .Publish(new HelpContextChangedEventArgs(false, HelpDictionary, nameof(MeetsViewModel)));
  }

  public void OnNavigatedTo(NavigationContext navigationContext)
  {
    _navigationService = navigationContext.NavigationService;

    // Reload first so the list reflects outside changes; then clear the current meet and publish
    // null, since landing here means no meet is in use.
    RefreshMeetList();

    DataAccessHelpers.CurrentMeetId = null;
    _eventAggregator.GetEvent<ChangeMeetEvent>().Publish(null);

    _eventAggregator.GetEvent<HelpContextChangedEvent>()
                    .Publish(new HelpContextChangedEventArgs(true, HelpDictionary, nameof(MeetsViewModel)));

    if (_firstTime)
    {
      _firstTime = false;

      // After two seconds, on a continuation, this warns if the hub firmware is below 2.0.7, or
      // otherwise if the lowest JT version is below 2.0.9. For example, hub 2.0.6 shows only the
      // hub message even if JT is also old.
      Task.Delay(2000)
          .ContinueWith(async t =>
                        {
                          if (DataAccessHelpers.ConnectedHubVersion is not null)
                          {
                            if (DataAccessHelpers.ConnectedHubVersion < new Version(2, 0, 7))
                            {
                              await _dialogService.ShowMessageAsync(Resources.PleaseUpdateFirmware);
                            }
                            else if (DataAccessHelpers.LowestJtVersion is not null &&
                                     DataAccessHelpers.LowestJtVersion < new Version(2, 0, 9))
                            {
                              await _dialogService.ShowMessageAsync($"JT\n{Resources.PleaseUpdateFirmware}");
                            }
                          }
                        });
    }

    // While the view is active, other parts of the program can trigger RefreshMeetList through
    // ReloadMeetsEvent.
    _eventAggregator.GetEvent<ReloadMeetsEvent>().Subscribe(RefreshMeetList);
  }

  public int NavigationDepth => 1;

  /// <summary>
  /// On confirm, this inserts the meet, attaches a team to it, saves again, backs up the database,
  /// then reloads the list and opens the new meet. A cancelled dialog still reloads the list.
  /// </summary>
  private void AddMeetCallback(AddEditMeetViewModel viewModel)
  {
    if (viewModel.Confirmed)
    {
      using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
      {
        repo.Add(viewModel.Meet!);
        // Each meet created here starts with one team, Unattached (UNAT), linked back to the meet.
        var unat = new Team {Name = "Unattached", Abbreviation = "UNAT", DivingMeet = viewModel.Meet};

        viewModel.Meet!.Teams.Add(unat);
        repo.Update(viewModel.Meet);

        repo.Backup(DataAccessHelpers.BackupLocation);
      }

      RefreshMeetList();
      // Selecting the new meet and calling UseSelectedMeet moves straight on to its events screen.
      SelectedMeet = viewModel.Meet;
      UseSelectedMeet();
    }
    else
    {
      RefreshMeetList();
    }
  }

  private void AddNewMeet()
  {
    // The dialog edits a fresh meet whose start date defaults to the current local time.
    _dialogService.ShowDialogFromViewModel<AddEditMeetViewModel>(new AddEditMeetViewModel(new DivingMeet {StartDate = DateTime.Now}),
                                                                 AddMeetCallback);
  }

  private void DeleteMeet()
  {
    // The meet title is inserted into the localized confirmation text; nothing is deleted until
    // the callback receives true.
    _dialogService.ShowYesNoQuestionWithCallback(String.Format(Resources.ConfirmMeetDelete, SelectedMeet!.Title),
                                                 DeleteMeetCallback);
  }

  private void DeleteMeetCallback(bool confirmed)
  {
    if (confirmed)
    {
      // If the meet being deleted is the current meet, its Id is cleared first so nothing keeps
      // pointing at the removed record.
      if (DataAccessHelpers.CurrentMeetId == SelectedMeet!.Id)
        DataAccessHelpers.CurrentMeetId = null;

      using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
      {
        repo.Remove(SelectedMeet!);
      }

      // Clearing the selection before the reload keeps RefreshMeetList from trying to reselect the
      // deleted Id.
      SelectedMeet = null;
      RefreshMeetList();
    }
  }

  private void EditMeet()
  {
    // The dialog works on the object returned by Clone; EditMeetCallback copies the edited fields
    // onto SelectedMeet only on confirm.
    _dialogService.ShowDialogFromViewModel<AddEditMeetViewModel>(new AddEditMeetViewModel((DivingMeet)SelectedMeet!.Clone())
                                                                 {EditMode = true}, EditMeetCallback);
  }

  private void EditMeetCallback(AddEditMeetViewModel viewModel)
  {
    if (viewModel.Confirmed)
    {
      // Only these six fields are copied back; the teams and events of SelectedMeet are left as
      // loaded.
      SelectedMeet!.Title      = viewModel.Meet!.Title;
      SelectedMeet.Host        = viewModel.Meet.Host;
      SelectedMeet.Location    = viewModel.Meet.Location;
      SelectedMeet.StartDate   = viewModel.Meet.StartDate;
      SelectedMeet.EndDate     = viewModel.Meet.EndDate;
      SelectedMeet.IsArchived = viewModel.Meet.IsArchived;

      using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
      {
        repo.Update(SelectedMeet);
        repo.Backup(DataAccessHelpers.BackupLocation);
      }

      RefreshMeetList();
    }
  }

  private bool IsMeetSelected() => _selectedMeet is not null;

  /// <summary>
  /// Items that are not a DivingMeet are hidden. Archived meets appear only when ShowArchive is
  /// true; for example, with ShowArchive false, a meet with IsArchived true is hidden.
  /// </summary>
  private bool MeetsViewFilter(object? o)
  {
    if (o is DivingMeet m)
    {
      if (ShowArchive)
      {
        return true;
      }

      return m.IsArchived == false;
    }

    return false;
  }

  private void MeetsViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
  {
    if (e.PropertyName == nameof(SelectedMeet))
    {
      EditMeetCommand.RaiseCanExecuteChanged();
      DeleteMeetCommand.RaiseCanExecuteChanged();
      UseSelectedMeetCommand.RaiseCanExecuteChanged();
    }
    else if (e.PropertyName == nameof(ShowArchive))
    {
      // The filter reads ShowArchive on each pass, so a toggle takes effect only after Refresh.
      MeetsView!.Refresh();
    }
  }

  /// <summary>
  /// Rebuilds the collection and its view on each call, so sort and filter are reattached every
  /// time. The selection is restored by Id rather than by reference.
  /// </summary>
  private void RefreshMeetList()
  {
    // -1 marks no selection. Because the check below is > 0, a meet with Id 0 or less is never
    // reselected.
    int selectedMeetId = -1;

    if (SelectedMeet is not null)
    {
      selectedMeetId = SelectedMeet.Id;
    }

    using (var repo = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
    {
      Meets = new NotifyingObservableCollection<DivingMeet>(repo.GetAll<DivingMeet>(nameof(DivingMeet.EventsDb), nameof(DivingMeet.Teams)));
    }

    MeetsView = new ListCollectionView(Meets);
    // Newest meets come first, sorted by StartDate descending.
    MeetsView.SortDescriptions.Add(new SortDescription(nameof(DivingMeet.StartDate), ListSortDirection.Descending));
    MeetsView.Filter += MeetsViewFilter;

    _logger.LogInformation($"Meet Count: {Meets.Count}");

    if (selectedMeetId > 0)
    {
      // If the old Id is no longer present, FirstOrDefault leaves the selection null.
      SelectedMeet = Meets.FirstOrDefault(m => m.Id == selectedMeetId);
    }
  }

  private void ShowPeople()
  {
    _regionManager.RequestNavigate("MainRegion", "PeopleView");
  }

  /// <summary>
  /// Does nothing without a selection; otherwise it makes the selected meet current for data
  /// access, announces it through ChangeMeetEvent and opens EventsView.
  /// </summary>
  private void UseSelectedMeet()
  {
    if (SelectedMeet is not null)
    {
      DataAccessHelpers.CurrentMeetId = SelectedMeet.Id;
      _eventAggregator.GetEvent<ChangeMeetEvent>().Publish(SelectedMeet);
      _regionManager.RequestNavigate("MainRegion", "EventsView");
    }
  }
}
