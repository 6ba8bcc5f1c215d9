/*
 * Sets up the server's networking when the module starts and tears it down when it stops. At
 * startup it applies process-wide HTTP and TLS settings, empties the firmware temp directory,
 * initializes the serial interface and moves the meet-management UDP service to the names port. It
 * opens that UDP service only when the stored swimming settings select Timer mode. After that,
 * settings-changed events open or close the service while the server runs. RegisterTypes must run
 * before OnInitializedAsync, because initialization and shutdown resolve the singletons registered
 * there.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Unity;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Profiles;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using LanviTia.Gen7.Swimming.NetworkModule.Profiles;
using LanviTia.Gen7.Swimming.NetworkModule.Services;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;

namespace LanviTia.Gen7.Swimming.NetworkModule
{
    /// <summary>
    /// Prism loads the named modules before this one, so the entity and hardware services are
    /// available during initialization.
    /// </summary>
    [ModuleDependency("EntityModule")]
    [ModuleDependency("HardwareModule")]
    public class NetworkModule : IServerModule
    {
        private readonly IContainerProvider _containerProvider;
        private readonly ILogger<NetworkModule> _logger;
        /// <summary>
        /// Optional; when it is null, settings are never read, so the UDP service is not opened at
        /// startup and settings changes are ignored.
        /// </summary>
        private readonly IServiceScopeFactory _serviceScopeFactory;
        /// <summary>
        /// Assigned during initialization; the settings handler resolves it lazily if it is still
        /// null.
        /// </summary>
        private BaseMeetMgmtAlphaService _mmAlphaUdp;

        public NetworkModule(ILogger<NetworkModule> logger, IContainerProvider containerProvider, [OptionalDependency] IServiceScopeFactory serviceScopeFactory)
        {
            _logger = logger;
            _containerProvider = containerProvider;
            _serviceScopeFactory = serviceScopeFactory;
        }

        public async Task OnInitializedAsync(IContainerProvider containerProvider)
        {

            _logger.LogDebug($"Initializing {nameof(NetworkModule)} ...");
            // The callback applies to the whole process, so every HTTPS call made through
            // ServicePointManager uses it.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(TrustCertificate);
            // Allows up to 100 concurrent connections per host, disables the 100-Continue
            // handshake before request bodies, and turns off Nagle so small packets are sent at
            // once.
            ServicePointManager.DefaultConnectionLimit = 100;
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.UseNagleAlgorithm = false;

            var client = containerProvider.Resolve<IClientFunctions>();

            // Only top-level files are deleted; any subdirectories are left in place.
            if(!Directory.Exists(ServerConstants.FirmwareTempDirectory))
            {
                Directory.CreateDirectory(ServerConstants.FirmwareTempDirectory);
            }
            Array.ForEach(Directory.GetFiles(ServerConstants.FirmwareTempDirectory), File.Delete);

            var serialIf = ContainerLocator.Current.Resolve<ServerSideSerialInterface>();
            serialIf.Initialize();

            _mmAlphaUdp = ContainerLocator.Current.Resolve<BaseMeetMgmtAlphaService>();
            // The port is changed before any Open call, so an opened service listens on the names
            // port.
            await _mmAlphaUdp.ChangePort(SwimmingConstants.UdpNamesPort).ConfigureAwait(false);

            if (_serviceScopeFactory != null)
            {
                // A scope is created so the scoped repository is disposed once the settings have
                // been read.
                using (var scope = _serviceScopeFactory.CreateScope())
                {
                    var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<DataAccess.SwimmingContext>>();
                    var settings = await ServerConstants.GetSwimmingSettingsAsync(repo);
                    // If the settings are null or select another mode, the service stays closed
                    // until a settings change opens it.
                    if (settings?.MMAlphaUdpServiceMode == Common.Enums.MMAlphaUdpServiceMode.Timer)
                    {
                        await _mmAlphaUdp.Open().ConfigureAwait(false);
                    }
                }
            }

            var eventAggregator = ContainerLocator.Current.Resolve<IEventAggregator>();
            // The handler is subscribed last, so it always finds _mmAlphaUdp already assigned by
            // the lines above.
            eventAggregator.GetEvent<SwimmingSettingsChangedEvent>().Subscribe(OnSwimmingSettingsChanged);

            _logger.LogDebug($"Initialized {nameof(NetworkModule)}");
        }

        public async Task OnShutdownAsync()
        {
            var serialIf = ContainerLocator.Current.Resolve<ServerSideSerialInterface>();
            serialIf.Dispose();

            // Resolves the same singleton instance that initialization opened; it is closed first
            // and then disposed.
            var mmAlphaUdp = ContainerLocator.Current.Resolve<BaseMeetMgmtAlphaService>();
            await mmAlphaUdp.Close();
            mmAlphaUdp.Dispose();
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<ServerSideSerialInterface>();

            containerRegistry.RegisterSingleton<IClientFunctions, NotificationService>();
            // Scoped registrations give each service scope its own instance, while the singletons
            // are shared by the whole process.
            containerRegistry.RegisterScoped<TimerSwimmingFunctionsService>();
            containerRegistry.RegisterScoped<TimerSwimmingContextFunctionsService>();
            containerRegistry.RegisterScoped<TimerServerFunctionsService>();
            containerRegistry.RegisterScoped<TimerLogFunctionsService>();
            containerRegistry.RegisterSingleton<TimerProductionFunctionsService>();

            // Registered as a singleton so the field, the shutdown code and the settings handler
            // all act on one instance.
            containerRegistry.RegisterSingleton<BaseMeetMgmtAlphaService, MeetMgmtAlphaUdpService_Timer>();

            containerRegistry.AddAutoMapper(new CourseMappingProfile(), new MeetManagementProfile());
        }

        private static bool TrustCertificate(object sender, X509Certificate x509Certificate, X509Chain x509Chain, SslPolicyErrors sslPolicyErrors)
        {
            var logger = ContainerLocator.Current.Resolve<ILogger<NetworkModule>>();
            logger.LogInformationWithCallerName("{0}", nameof(TrustCertificate));
            // Accepts the certificate only when the TLS layer reported no policy errors; every
            // call is logged.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Re-reads the persisted settings in a fresh scope instead of using the event payload,
        /// then opens or closes the UDP service to match the stored mode.
        /// </summary>
        private async void OnSwimmingSettingsChanged(SwimmingSettingsChangedEventInfo obj)
        {
            if (_serviceScopeFactory == null)
            {
                return;
            }

            using var scope = _serviceScopeFactory.CreateScope();
            var repo = scope.ServiceProvider.GetRequiredService<IGenericRepository<DataAccess.SwimmingContext>>();
            var settings = await ServerConstants.GetSwimmingSettingsAsync(repo);
            if (settings.MMAlphaUdpServiceMode == Common.Enums.MMAlphaUdpServiceMode.Timer)
            {
                // Handles a change that arrives before the field is set, applying the names port
                // before the service is opened.
                if (_mmAlphaUdp == null)
                {
                    _mmAlphaUdp = _containerProvider.Resolve<BaseMeetMgmtAlphaService>();
                    await _mmAlphaUdp.ChangePort(SwimmingConstants.UdpNamesPort);
                }

                // Skips Open when the service is already listening, so repeated Timer-mode events
                // do nothing.
                if (_mmAlphaUdp.IsOpen == false)
                {
                    await _mmAlphaUdp.Open();
                }
            }
            else
            {
                if (_mmAlphaUdp != null)
                {
                    // The service is closed but not disposed, so a later switch back to Timer mode
                    // can reopen it.
                    await _mmAlphaUdp.Close();
                }
            }
        }
    }
}
