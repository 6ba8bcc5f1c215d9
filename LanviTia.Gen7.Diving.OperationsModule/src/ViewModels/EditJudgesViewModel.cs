/*
 * Backs a dialog for editing one event's officials: two numbered judge panels, a referee and an
 * assistant referee. Whenever one of these gets a new name, the entry with that name in
 * PossibleJudges supplies its team. The copy command fills the slots from another event chosen in
 * SelectedDivingEvent, and a handler on this object's own PropertyChanged keeps the command's
 * enabled state in step with that choice. PossibleJudges must be set before any name is edited,
 * since every lookup reads it directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;
using MoreLinq;
using Prism.Commands;

namespace LanviTia.Gen7.Diving.OperationsModule.ViewModels
{
  public class EditJudgesViewModel : ConfirmationViewModelBase
  {
    private DelegateCommand _copyJudgesCommand;
    private List<DivingEvent> _divingEvents;
    private NotifyingObservableCollection<JudgeViewModel> _panelAJudges;
    private NotifyingObservableCollection<JudgeViewModel> _panelBJudges;
    private List<string> _possibleJudgeNames;
    private List<Judge> _possibleJudges;
    private JudgeViewModel _referee;
    private JudgeViewModel _asstReferee;
    private DivingEvent _selectedDivingEvent;

    public EditJudgesViewModel()
    {
      Title = Resources.EditJudges;
      // CanCopyJudges is evaluated again each time RaiseCanExecuteChanged is called on this
      // command.
      _copyJudgesCommand = new DelegateCommand(CopyJudges, CanCopyJudges);
      // Assigned through the properties, not the fields, so the property-changed handlers are
      // attached from the start.
      Referee = new JudgeViewModel();
      AsstReferee = new JudgeViewModel();
      // Listens to its own notifications so a change of SelectedDivingEvent can refresh the copy
      // command.
      PropertyChanged += OnPropertyChanged;
    }
    
    public DelegateCommand CopyJudgesCommand
    {
      get { return _copyJudgesCommand; }
      set
      {
        if(value == _copyJudgesCommand) return;
        _copyJudgesCommand = value;
        RaisePropertyChanged("CopyJudgesCommand");
      }
    }

    public List<DivingEvent> DivingEvents
    {
      get { return _divingEvents; }
      set
      {
        if(value == _divingEvents) return;
        _divingEvents = value;
        RaisePropertyChanged("DivingEvents");
      }
    }

    public NotifyingObservableCollection<JudgeViewModel> PanelAJudges
    {
      get { return _panelAJudges; }
      set
      {
        if(value == _panelAJudges) return;
        // The old collection is unhooked first so a replaced panel no longer writes teams through
        // this view model.
        if(_panelAJudges != null)
          _panelAJudges.ItemChanged -= PanelAJudgesOnItemChanged;
        _panelAJudges = value;
        if(_panelAJudges != null)
          _panelAJudges.ItemChanged += PanelAJudgesOnItemChanged;
        RaisePropertyChanged("PanelAJudges");
      }
    }

    public NotifyingObservableCollection<JudgeViewModel> PanelBJudges
    {
      get { return _panelBJudges; }
      set
      {
        if(value == _panelBJudges) return;
        if(_panelBJudges != null)
          _panelBJudges.ItemChanged -= PanelBJudgesOnItemChanged;
        _panelBJudges = value;
        if(_panelBJudges != null)
          _panelBJudges.ItemChanged += PanelBJudgesOnItemChanged;
        RaisePropertyChanged("PanelBJudges");
      }
    }

    public List<string> PossibleJudgeNames
    {
      get { return _possibleJudgeNames; }
      set
      {
        if(value == _possibleJudgeNames) return;
        _possibleJudgeNames = value;
        RaisePropertyChanged("PossibleJudgeNames");
      }
    }

    public List<Judge> PossibleJudges
    {
      get { return _possibleJudges; }
      set
      {
        if(value == _possibleJudges) return;
        _possibleJudges = value;
        RaisePropertyChanged("PossibleJudges");
      }
    }

    public JudgeViewModel Referee
    {
      get { return _referee; }
      set
      {
        if(value == _referee) return;
        // Moves the subscription to the new referee so only the current object drives team
        // lookups.
        if(_referee != null)
          _referee.PropertyChanged -= RefereeOnPropertyChanged;
        _referee = value;
        if(_referee != null)
          _referee.PropertyChanged += RefereeOnPropertyChanged;
        RaisePropertyChanged("Referee");
      }
    }

    private void RefereeOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      // Runs on any property change of the referee, not only Name; if no possible judge has the
      // name, the team is left as it is.
      var judge = PossibleJudges.FirstOrDefault(j => j.Name == Referee.Name);
      if(judge != null)
      {
        Referee.Team = judge.Team;
      }
    }


    public JudgeViewModel AsstReferee
    {
      get { return _asstReferee; }
      set
      {
        if(value == _asstReferee) return;
        if(_asstReferee != null)
          _asstReferee.PropertyChanged -= AsstRefereeOnPropertyChanged;
        _asstReferee = value;
        if(_asstReferee != null)
          _asstReferee.PropertyChanged += AsstRefereeOnPropertyChanged;
        RaisePropertyChanged("AsstReferee");
      }
    }

    private void AsstRefereeOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      var judge = PossibleJudges.FirstOrDefault(j => j.Name == AsstReferee.Name);
      if(judge != null)
      {
        AsstReferee.Team = judge.Team;
      }
    }

    public DivingEvent SelectedDivingEvent
    {
      get { return _selectedDivingEvent; }
      set
      {
        if(value == _selectedDivingEvent) return;
        _selectedDivingEvent = value;
        RaisePropertyChanged("SelectedDivingEvent");
      }
    }

    private bool CanCopyJudges()
    {
      // The copy reads the selected event's panels and officials, so it is enabled only while an
      // event is chosen.
      return SelectedDivingEvent != null;
    }

    private void CopyJudges()
    {
      // Judges are matched by Number, not by position: source judges whose number has no slot here
      // are skipped, and local slots missing from the source keep their values. For example, a
      // source panel numbered 1 to 5 copied into slots 1 to 7 leaves slots 6 and 7 unchanged.
      foreach(var sourceJudge in SelectedDivingEvent.PanelAJudges)
      {
        var j = PanelAJudges.FirstOrDefault(judge => judge.Number == sourceJudge.Number);
        if(j != null)
        {
          j.Name = sourceJudge.Name;
          // Team is set after Name so that, if the name change reaches PanelAJudgesOnItemChanged
          // and looks up a team, the source event's team is what stays in the slot.
          j.Team = sourceJudge.Team;
        }
      }
      foreach(var sourceJudge in SelectedDivingEvent.PanelBJudges)
      {
        var j = PanelBJudges.FirstOrDefault(judge => judge.Number == sourceJudge.Number);
        if(j != null)
        {
          j.Name = sourceJudge.Name;
          j.Team = sourceJudge.Team;
        }
      }
      // New objects go through the setter, which moves the subscription; the initializer sets Name
      // and Team before the handler is attached, so no lookup runs for these copies.
      Referee = new JudgeViewModel
      {
        Name = SelectedDivingEvent.Referee.Name,
        Team = SelectedDivingEvent.Referee.Team
      };
      AsstReferee = new JudgeViewModel
      {
        Name = SelectedDivingEvent.AsstReferee.Name,
        Team = SelectedDivingEvent.AsstReferee.Team
      };
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      // The literal must match the name passed to RaisePropertyChanged in SelectedDivingEvent.
      if(propertyChangedEventArgs.PropertyName == "SelectedDivingEvent")
      {
        _copyJudgesCommand.RaiseCanExecuteChanged();
      }
    }

    private void PanelAJudgesOnItemChanged(object sender, ItemChangedEventArgs args)
    {
      if(args.PropertyName == "Name")
      {
        // args.Index locates the edited slot; only Name changes are handled, so the Team
        // assignment below does not trigger another lookup.
        var judge = PossibleJudges.FirstOrDefault(j => j.Name == PanelAJudges[args.Index].Name);
        if(judge != null)
        {
          PanelAJudges[args.Index].Team = judge.Team;
        }
      }
    }
    private void PanelBJudgesOnItemChanged(object sender, ItemChangedEventArgs args)
    {
      if(args.PropertyName == "Name")
      {
        // Same lookup as for panel A, applied to the panel B slot at args.Index.
        var judge = PossibleJudges.FirstOrDefault(j => j.Name == PanelBJudges[args.Index].Name);
        if(judge != null)
        {
          PanelBJudges[args.Index].Team = judge.Team;
        }
      }
    }

  }
}
