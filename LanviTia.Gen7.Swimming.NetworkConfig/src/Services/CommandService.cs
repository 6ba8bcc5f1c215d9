/*
 * Exposes one CompositeCommand for shutdown; executing it runs every registered child command.
 */
using Prism.Commands;

namespace LanviTia.Gen7.Swimming.NetworkConfig.Services;

public class CommandService
{
    public CommandService()
    {
        ShutdownCommand = new CompositeCommand();
    }

    public CompositeCommand ShutdownCommand { get; }
}
