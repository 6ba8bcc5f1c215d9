namespace LanviTia.Gen7.Swimming.ClientShared.TimerClients;

/// <summary>
/// Options that control how the manager discovers timer servers on the network.
/// </summary>
public class TimerClientManagerOptions
{
    /// <summary>Set to true to limit the application to only look for local timer servers. This is useful for testing so et does not overload consumer wifi systems (routers) when in debug mode</summary>
    public bool OnlyUseLocalHost { get; set; }
}
