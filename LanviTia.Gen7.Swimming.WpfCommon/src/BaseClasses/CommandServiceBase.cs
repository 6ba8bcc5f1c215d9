/*
 * Holds Prism composite commands as shared hubs: views or modules register their own commands into
 * them, and one invocation runs every registered command. Each composite is created once in the
 * constructor and exposed read-only. Shutdown operations use the async composite, while all other
 * hubs are synchronous.
 */
using LanviTia.Gen7.Swimming.WpfCommon.AsyncCommand;
using Prism.Commands;

namespace LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;

public abstract class CommandServiceBase
{
    public CommandServiceBase()
    {
        ShutdownCommand = new CompositeCommand();
        ChangeTextSizeCommand = new CompositeCommand();
        ShowBlockingMessage = new CompositeCommand();
        HideBlockingMessage = new CompositeCommand();
        ShowQuickOptionsCommand = new CompositeCommand();
        LoadSettingsCommand = new CompositeCommand();
        SaveSettingsCommand = new CompositeCommand();
        ExecuteShutdownOperationsCommand = new CompositeCommandAsync();
    }

    public CompositeCommand ChangeTextSizeCommand { get; }

    public CompositeCommandAsync ExecuteShutdownOperationsCommand { get; }

    public CompositeCommand HideBlockingMessage { get; }

    public CompositeCommand LoadSettingsCommand { get; }

    public CompositeCommand SaveSettingsCommand { get; }

    public CompositeCommand ShowBlockingMessage { get; }

    public CompositeCommand ShowQuickOptionsCommand { get; }

    public CompositeCommand ShutdownCommand { get; }
}
