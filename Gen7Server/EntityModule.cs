using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Prism.Ioc;

namespace Gen7Server;

/// <summary>
/// The module the others depend on ("EntityModule"): the swimming, pace-clock and meet-management
/// repositories, one per scope (each hub call, HTTP request or CreateScope gets its own, with its own
/// database context), and their databases migrated before the other modules start.
/// </summary>
public class EntityModule : IServerModule
{
    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.RegisterScoped<IGenericRepository<SwimmingContext>, SwimmingRepository>();
        containerRegistry.RegisterScoped<IGenericRepository<PaceClockContext>, PaceClockRepository>();
        containerRegistry.RegisterScoped<IGenericRepository<MeetManagementContext>, MeetManagementRepository>();
    }

    public async Task OnInitializedAsync(IContainerProvider containerProvider)
    {
        using var scope = containerProvider.Resolve<IServiceScopeFactory>().CreateScope();
        await scope.ServiceProvider.GetRequiredService<IGenericRepository<SwimmingContext>>().InitializeAsync();
        await scope.ServiceProvider.GetRequiredService<IGenericRepository<PaceClockContext>>().InitializeAsync();
        await scope.ServiceProvider.GetRequiredService<IGenericRepository<MeetManagementContext>>().InitializeAsync();
    }

    public Task OnShutdownAsync() => Task.CompletedTask;
}
