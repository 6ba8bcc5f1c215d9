/*
 * Tells the manager's scan to skip network discovery and only wait.
 */
namespace LanviTia.Gen7.Swimming.WpfCommon.TimerClients;

public class TimerClientManagerOptions
{
    public bool OnlyUseLocalHost { get; set; }
}
