/*
 * Backs the add/edit meet dialog. It wraps a DivingMeet and mirrors its title into the validated
 * MeetTitle, which writes back to the meet and requeries the OK command. It also listens to the
 * meet's own property changes to keep the end date from falling before the start date and to
 * requery the clear-end-date command.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data.Commands;

namespace LanviTia.Gen7.Diving.MeetsModule.ViewModels;

public class AddEditMeetViewModel : ConfirmationViewModelBase
{
  private DebouncedDelegateCommand? _clearEndDateCommand;
  private bool _editMode;
  private DivingMeet? _meet;
  private string? _meetTitle;

  public AddEditMeetViewModel(DivingMeet meet)
  {
    Title = Resources.MeetDetails;
    _meet = meet;
    MeetTitle = _meet.Title;

    // Runs the Required check on the initial title, so a meet with no title is flagged before the
    // user types anything.
    ValidateProperty(MeetTitle, nameof(MeetTitle));

    OkCommand.RaiseCanExecuteChanged();

    _meet.PropertyChanged += AddEditMeetViewModelPropertyChanged;
  }

  public DebouncedDelegateCommand ClearEndDateCommand =>
    _clearEndDateCommand ??= new DebouncedDelegateCommand(ClearEndDate, CanClearEndDate);

  public bool EditMode
  {
    get => _editMode;
    set => SetProperty(ref _editMode, value);
  }

  public DivingMeet? Meet
  {
    get => _meet;
    set => SetProperty(ref _meet, value);
  }

  [Required]
  public string? MeetTitle
  {
    get => _meetTitle;
    set
    {
      // Only when ValidateAndSetProperty reports success is the title pushed into the meet and
      // OK's can-execute state requeried.
      if (ValidateAndSetProperty(ref _meetTitle, value))
      {
        Meet!.Title = value!;
        OkCommand.RaiseCanExecuteChanged();
      }
    }
  }

  private void AddEditMeetViewModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
  {
    if (e.PropertyName == nameof(Meet.StartDate))
    {
      // A start date moved past the end date drags the end along: start day 5 with end day 3 sets
      // end to day 5. A null end date compares false, so it stays null.
      if (Meet!.StartDate > Meet.EndDate)
      {
        Meet.EndDate = Meet.StartDate;
      }
    }
    else if (e.PropertyName == nameof(Meet.EndDate))
    {
      ClearEndDateCommand.RaiseCanExecuteChanged();
    }
  }

  private bool CanClearEndDate() => _meet is not null && _meet.EndDate.HasValue;

  private void ClearEndDate()
  {
    if (_meet is not null)
    {
      _meet.EndDate = null;
    }
  }
}
