#region Using

using Prism.Ioc;
using Prism.Modularity;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.Interfaces;

/// <summary>
/// A module of the timer server. The host calls RegisterTypes on every module before the container
/// is built, then awaits OnInitializedAsync in dependency order, and OnShutdownAsync in reverse order
/// when it stops. The synchronous IModule.OnInitialized is not used by the server host.
/// </summary>
public interface IServerModule : IModule
{
    void IModule.OnInitialized(IContainerProvider containerProvider)
    {
    }

    Task OnInitializedAsync(IContainerProvider containerProvider);

    Task OnShutdownAsync();
}
