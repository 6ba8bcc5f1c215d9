using Prism.Commands;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// Commands shared by the shell and the screens: a screen registers its own command into one
    /// of these while it is shown, and the shell's menu, keys and window events execute them.
    /// </summary>
    public interface ICommandService
    {
        CompositeCommand GoBackCommand { get; }
        CompositeCommand PreviewKeyDownCommand { get; }
        CompositeCommand RestartOutputsCommand { get; }
        CompositeCommand ShowJudgesInfoCommand { get; }
        CompositeCommand ShowScoreboardMappingsCommand { get; }
        CompositeCommand ShutdownCommand { get; }
        CompositeCommand StopOutputsCommand { get; }
    }
}
