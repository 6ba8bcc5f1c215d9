/*
 * Holds a list of diving meets, the one the user picks, and a flag for deleting that meet's events
 * first. The picked meet carries a Required rule, and each validated change to it re-queries
 * whether the inherited OK command can run.
 */
using LanviTia.Gen7.Diving.Common;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.WpfHelpers.BaseClasses;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace LanviTia.Gen7.Diving.EventsModule.ViewModels
{
    public class ListMeetsViewModel : ConfirmationViewModelBase
    {
        private bool _deleteEventsInMeetFirst;
        private List<DivingMeet> _meets;
        private DivingMeet _selectedMeet;

        public ListMeetsViewModel()
        {
            // The selected meet starts null, so validating it here applies the Required rule
            // before any selection is made.
            this.ValidateProperty(this.SelectedMeet, nameof(this.SelectedMeet));
            this.OkCommand.RaiseCanExecuteChanged();
        }
        public bool DeleteEventsInMeetFirst
        {
            get { return _deleteEventsInMeetFirst; }
            set { this.SetProperty(ref this._deleteEventsInMeetFirst, value); }
        }
        public List<DivingMeet> Meets
        {
            get { return _meets; }
            set { this.SetProperty(ref this._meets, value); }
        }

        [Required]
        public DivingMeet SelectedMeet
        {
            get { return _selectedMeet; }
            set
            {
                // Returns early when ValidateAndSetProperty yields false, so the OK command is
                // re-queried only when it returns true.
                if (!this.ValidateAndSetProperty(ref this._selectedMeet, value))
                    return;
                this.OkCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
