using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.PaceClockW32.Services;
using Prism.Commands;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.ViewModels
{
    /// <summary>
    /// View model of the quick options flyout: changing the workout and starting or stopping every
    /// group, through the program's composite commands (the main view model registers the commands
    /// that do the work).
    /// </summary>
    public class QuickOptionsViewModel : ModelBase
    {
        private readonly CommandService _commandService;

        public QuickOptionsViewModel(CommandService commandService)
        {
            _commandService = commandService;
        }

        public CompositeCommand ChangeWorkoutCommand => _commandService.ChangeWorkoutCommand;

        public CompositeCommand StartAllGroupsCommand => _commandService.StartAllGroupsCommand;

        public CompositeCommand StopAllGroupsCommand => _commandService.StopAllGroupsCommand;
    }
}
