using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Logging.Server;
using LanviTia.Gen7.Swimming.NetworkModule;
using LanviTia.Gen7.Swimming.NetworkModule.Controllers.MeetManagement.V1;
using LanviTia.Gen7.Swimming.NetworkModule.Hubs;
using LanviTia.Gen7.Swimming.NetworkModule.Policies;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Services.ServerDebugSettings;
using LanviTia.JwtAuthentication;
using LanviTia.JwtAuthentication.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc.Versioning;
using Microsoft.AspNetCore.Server.Kestrel.Https;
using Microsoft.AspNetCore.SignalR;
using NLog.Extensions.Logging;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;
using Unity;
using Unity.Lifetime;
using Unity.Microsoft.DependencyInjection;

namespace Gen7Server;

/// <summary>
/// The swimming timer server: an ASP.NET Core host whose service provider is the Unity container that
/// ContainerLocator hands to the modules. The modules Entity, Hardware, Network and RaceControl register
/// their types while the host is built, are initialized in that order before clients are accepted, and
/// are shut down in reverse order when the host stops. "Demo" (ASPNETCORE_ENVIRONMENT) runs the
/// simulated hardware on http; any other environment serves https with JWT and client certificates.
/// </summary>
public static class Program
{
    /// <summary>Data folder setting; unset, ServerConstants.InitVars picks the platform's folder.</summary>
    public const string DataDirectorySetting = "GEN7_DATA_DIRECTORY";

    private static readonly Type[] ModuleTypes =
    {
        typeof(EntityModule), typeof(LanviTia.Gen7.Swimming.HardwareModule.HardwareModule), typeof(NetworkModule),
        typeof(LanviTia.Gen7.Swimming.RaceControlModule.RaceControlModule)
    };

    public static Task Main(string[] args) => RunAsync(args);

    /// <summary>
    /// Runs the server until the host is stopped; <paramref name="started"/> receives the application
    /// once it listens.
    /// </summary>
    public static async Task RunAsync(string[] args, TaskCompletionSource<WebApplication>? started = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });

        // The base directory keeps its first value, so a configured folder wins over the platform's.
        var dataDirectory = builder.Configuration[DataDirectorySetting];
        if (!string.IsNullOrWhiteSpace(dataDirectory))
        {
            SwimmingConstants.BaseDirectory = Path.GetFullPath(dataDirectory);
        }

        ServerConstants.InitVars();
        Directory.CreateDirectory(SwimmingConstants.ProgramDataDirectory);
        builder.Logging.AddNLog(_ => SwimmingServerLogger.Factory);

        var modules = new List<IServerModule>();
        builder.Host.UseServiceProviderFactory(new ModuleServiceProviderFactory(ModuleTypes, modules));

        var isDemo = builder.Environment.IsDemo();
        builder.Services.AddMemoryCache();
        builder.Services.Configure<ServerDebugSettings>(builder.Configuration.GetSection(nameof(ServerDebugSettings)));
        builder.Services.AddSingleton<IServerDebugSettingsMonitor, ServerDebugSettingsMonitor>();

        if (isDemo && string.IsNullOrEmpty(builder.Configuration["JwtToken:Secret"]))
        {
            // Demo clients use no token; a signing key made for this run lets the JWT services start.
            builder.Configuration["JwtToken:Secret"] = Convert.ToBase64String(System.Security.Cryptography.RandomNumberGenerator.GetBytes(32));
        }
        builder.Services.AddJwtAuthenticationServices(builder.Configuration, useCertAuth: !isDemo);
        builder.Services.AddAuthorization(options =>
        {
            options.AddConfiguredAuthorizationPolicies(builder.Configuration);
            if (isDemo)
            {
                // Demo clients connect without a token or certificate.
                options.DefaultPolicy = new AuthorizationPolicyBuilder().AddRequirements(new DemoAuthorizationHandler()).Build();
            }
        });
        // https asks every client for a certificate; the certificate authentication checks it.
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https =>
        {
            https.ClientCertificateMode = ClientCertificateMode.RequireCertificate;
            https.AllowAnyClientCertificate();
        }));

        builder.Services.AddApiVersioning(options =>
        {
            options.AssumeDefaultVersionWhenUnspecified = true;
            options.ApiVersionSelector = new CurrentImplementationApiVersionSelector(options);
        });
        // Nullable annotations must not make the DTOs' reference properties required; the controllers read them as optional.
        builder.Services.AddControllers(options => options.SuppressImplicitRequiredAttributeForNonNullableReferenceTypes = true)
            .AddApplicationPart(typeof(Program).Assembly)
            .AddApplicationPart(typeof(MeetManagementController).Assembly)
            .AddApplicationPart(typeof(AuthenticateV0Controller).Assembly)
            .AddNewtonsoftJson(options => options.SerializerSettings.AddGen7JsonSerializerOptionsForControllers());
        builder.Services.AddSignalR(options =>
            {
                options.AddFilter<HubExceptionHandlingFilter>();
                options.AddFilter<TimerHubCourseControlFilter>();
            })
            .AddNewtonsoftJsonProtocol(options => options.PayloadSerializerSettings.AddGen7JsonSerializerOptions());

        var app = builder.Build();
        var containerExtension = ContainerLocator.Current;
        app.UseAuthentication();
        app.UseAuthorization();
        app.MapControllers();
        app.MapHub<TimerHub>("/Hub/Timer");

        foreach (var module in modules)
        {
            await module.OnInitializedAsync(containerExtension);
        }

        await app.StartAsync();
        app.Logger.LogInformation("Gen7Server ({Environment}) listening on {Urls}, data in {Data}", app.Environment.EnvironmentName,
            string.Join(", ", app.Urls), SwimmingConstants.ProgramDataDirectory);
        started?.TrySetResult(app);

        await app.WaitForShutdownAsync();
        for (var i = modules.Count - 1; i >= 0; i--)
        {
            await modules[i].OnShutdownAsync();
        }

        await app.DisposeAsync();
    }

    /// <summary>
    /// Unity's provider factory. Once the host's services are in the container and the provider is made,
    /// the container becomes ContainerLocator's, and the modules are made by it and register their types,
    /// before the provider is handed to the host.
    /// </summary>
    private sealed class ModuleServiceProviderFactory(Type[] moduleTypes, List<IServerModule> modules)
        : IServiceProviderFactory<IUnityContainer>
    {
        private readonly IServiceProviderFactory<IUnityContainer> _unity = new ServiceProviderFactory(new UnityContainer());

        public IUnityContainer CreateBuilder(IServiceCollection services) => _unity.CreateBuilder(services);

        public IServiceProvider CreateServiceProvider(IUnityContainer container)
        {
            var provider = _unity.CreateServiceProvider(container);
            // The provider answers IServiceScopeFactory itself; the modules and their services resolve it
            // from the container.
            container.RegisterInstance(typeof(IServiceScopeFactory), null, provider, new ExternallyControlledLifetimeManager());
            var containerExtension = new UnityContainerExtension(container);
            ContainerLocator.ResetContainer();
            ContainerLocator.SetContainerExtension(() => containerExtension);
            containerExtension.RegisterInstance<IEventAggregator>(new EventAggregator());

            foreach (var moduleType in moduleTypes)
            {
                var module = (IServerModule)container.Resolve(moduleType);
                module.RegisterTypes(containerExtension);
                modules.Add(module);
            }

            return provider;
        }
    }
}
