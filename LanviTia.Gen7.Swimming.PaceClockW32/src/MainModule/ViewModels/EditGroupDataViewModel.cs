/*
 * Backs the dialog for adding or editing a pace clock workout group: it holds the group being
 * edited, keeps the OK state in step with the group's validity, and offers commands that copy,
 * insert, delete and re-direct the sets in GroupData.Sets. Assigning GroupData moves the
 * PropertyChanged subscription from the old group to the new one, parses the lane string and seeds
 * IsOk. The set commands all act on GroupData, so it must be assigned before any of them runs.
 * Each command is created on first read and reused after that.
 */
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.WpfHelpers.BaseClasses;
using MoreLinq.Extensions;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using System;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.ViewModels
{
    public class EditGroupDataViewModel : ConfirmationViewModelBase
    {
        private DelegateCommand<PaceClockSet> _copySetCommand;
        private DelegateCommand<PaceClockSet> _deleteSetCommand;
        private PaceClockWorkoutGroup _groupData;
        private DelegateCommand<PaceClockSet> _insertSetCommand;
        private DelegateCommand<PaceClockSet> _invertCountDirectionCommand;
        private DelegateCommand<PaceClockSet> _invertRepCountDirectionCommand;
        private bool _isEditing;
        private DelegateCommand<ScoreboardLengthsCountDirection?> _setAllCountDirectionsCommand;
        private DelegateCommand<ScoreboardLengthsCountDirection?> _setAllRepDirectionsCommand;
        /// <summary>
        /// The flag only picks the dialog title here.
        /// </summary>
        public EditGroupDataViewModel(bool isAddingGroup)
        {
            Title = isAddingGroup ? "Add Group" : "Edit Group";
        }

        public DelegateCommand<PaceClockSet> CopySetCommand => _copySetCommand ??= new DelegateCommand<PaceClockSet>(CopySet);

        public DelegateCommand<PaceClockSet> DeleteSetCommand => _deleteSetCommand ??= new DelegateCommand<PaceClockSet>(DeleteSet);

        public DelegateCommand<PaceClockSet> InsertSetCommand => _insertSetCommand ??= new DelegateCommand<PaceClockSet>(InsertSet);

        public DelegateCommand<PaceClockSet> InvertRepCountDirectionCommand => _invertRepCountDirectionCommand ??= new DelegateCommand<PaceClockSet>(InvertRepCountDirection);

        public DelegateCommand<PaceClockSet> InvertTimerCountDirectionCommand => _invertCountDirectionCommand ??= new DelegateCommand<PaceClockSet>(InvertCountDirection);

        public DelegateCommand<ScoreboardLengthsCountDirection?> SetAllCountDirectionsCommand => _setAllCountDirectionsCommand ??= new DelegateCommand<ScoreboardLengthsCountDirection?>(SetAllCountDirections);

        public DelegateCommand<ScoreboardLengthsCountDirection?> SetAllRepDirectionsCommand => _setAllRepDirectionsCommand ??= new DelegateCommand<ScoreboardLengthsCountDirection?>(SetAllRepDirections);

        public PaceClockWorkoutGroup GroupData
        {
            get => _groupData;
            set
            {
                // Returning on the same instance keeps the handler from being attached a second
                // time.
                if (value == _groupData)
                {
                    return;
                }

                // Detaching from the outgoing group stops it from driving IsOk after it has been
                // replaced.
                if (GroupData != null)
                {
                    GroupData.PropertyChanged -= GroupDataOnPropertyChanged;
                }

                SetProperty(ref _groupData, value);
                if (GroupData != null)
                {
                    // The lane string is parsed before the handler is attached, and IsOk is then
                    // read straight from IsValid rather than waiting for a change event.
                    GroupData.ParseRangeString(GroupData.LaneNumbersString);
                    GroupData.PropertyChanged += GroupDataOnPropertyChanged;
                    IsOk = GroupData.IsValid;
                }

                // This runs even when null is assigned, so a bound OK button always re-queries its
                // state.
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public bool IsEditing { get => _isEditing; set => SetProperty(ref _isEditing, value); }

        /// <summary>
        /// A blank set is appended only when the given set is last in the list and has a SetTime.
        /// For example, with 3 sets and the third timed, a fourth empty set is added. Editing an
        /// earlier set adds nothing.
        /// </summary>
        internal void AddSet(PaceClockSet set)
        {
            if (GroupData.Sets.IndexOf(set) == GroupData.Sets.Count - 1)
            {
                if (set.SetTime.HasValue)
                {
                    GroupData.Sets.Add(new PaceClockSet());
                }
            }
        }

        private void CopySet(PaceClockSet set)
        {
            var newSet = set.Clone();
            // The clone's Id is reset to 0 so the copy does not carry the source set's Id.
            newSet.Id = 0;
            var index = GroupData.Sets.IndexOf(set);
            // The copy goes directly after its source: a source at index 2 gives a copy at index
            // 3.
            GroupData.Sets.Insert(index + 1, newSet);
        }

        private void DeleteSet(PaceClockSet set)
        {
            GroupData.Sets.Remove(set);
        }

        private void GroupDataOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Validity is re-evaluated only on ReadableLaneNumberString changes, and it is read
            // from the sender rather than from GroupData.
            if (e.PropertyName == nameof(PaceClockWorkoutGroup.ReadableLaneNumberString))
            {
                IsOk = ((PaceClockWorkoutGroup)sender).IsValid;
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        private void InsertSet(PaceClockSet set)
        {
            // If the set is not in the list, IndexOf returns -1 and the new set lands at index 0.
            var index = GroupData.Sets.IndexOf(set);
            GroupData.Sets.Insert(index + 1, new PaceClockSet());
        }

        private void InvertCountDirection(PaceClockSet parameter)
        {
            // Any value other than Up becomes Up, and Up becomes Down.
            parameter.TimeCountDirection = parameter.TimeCountDirection == ScoreboardLengthsCountDirection.Up ? ScoreboardLengthsCountDirection.Down : ScoreboardLengthsCountDirection.Up;
        }

        private void InvertRepCountDirection(PaceClockSet parameter)
        {
            parameter.RepCountDirection = parameter.RepCountDirection == ScoreboardLengthsCountDirection.Up ? ScoreboardLengthsCountDirection.Down : ScoreboardLengthsCountDirection.Up;
        }

        private void SetAllCountDirections(ScoreboardLengthsCountDirection? direction)
        {
            // A null direction becomes the enum's default value through GetValueOrDefault.
            GroupData.Sets.ForEach(groupDataSet => groupDataSet.TimeCountDirection = direction.GetValueOrDefault());
        }

        private void SetAllRepDirections(ScoreboardLengthsCountDirection? direction)
        {
            GroupData.Sets.ForEach(groupDataSet => groupDataSet.RepCountDirection = direction.GetValueOrDefault());
        }
    }
}
