/*
 * Holds one Prism CompositeCommand per application action, each created when the service is
 * constructed and exposed through a get-only property. Other code registers its own commands with
 * these composites, so executing one runs every registered child command, and it can execute only
 * when all of them can.
 */
using LanviTia.Gen7.Diving.Common.Interfaces;
using Prism.Commands;

namespace LanviTia.Gen7.Diving.Services
{
    public class CommandService : ICommandService
    {
        /// <summary>
        /// Each property returns the same instance on every call, so child commands registered by
        /// one caller are shared with every other user of this service instance.
        /// </summary>
        public CompositeCommand GoBackCommand => _goBackCommand;
        public CompositeCommand PreviewKeyDownCommand => _previewKeyDownCommand;
        public CompositeCommand RestartOutputsCommand => _restartOutputsCommand;
        public CompositeCommand ShowJudgesInfoCommand => _showJudgesInfoCommand;
        public CompositeCommand ShowScoreboardMappingsCommand => _showScoreboardMappingsCommand;
        public CompositeCommand ShutdownCommand => _shutdownCommand;
        public CompositeCommand StopOutputsCommand => _stopOutputsCommand;
    
        private readonly CompositeCommand _previewKeyDownCommand = new CompositeCommand();
        private readonly CompositeCommand _restartOutputsCommand = new CompositeCommand();
        private readonly CompositeCommand _showJudgesInfoCommand = new CompositeCommand();
        private readonly CompositeCommand _showScoreboardMappingsCommand = new CompositeCommand();
        private readonly CompositeCommand _shutdownCommand = new CompositeCommand();
        private readonly CompositeCommand _stopOutputsCommand = new CompositeCommand();

        private CompositeCommand _goBackCommand = new CompositeCommand();
    }
}
