/*
 * Implements ILicensingServiceProvider as a factory that builds the two service types from
 * connection settings. The licensing service is constructed and has its license file loaded before
 * it is returned, while the device feature service is returned as constructed.
 */
using LanviTia.TenDukeClients.DesktopCommon.Interfaces;
using LanviTia.TenDukeClients.Services.Interfaces;
using LanviTia.TenDukeClients.Services.Services;
using Microsoft.Extensions.Logging;
using System;

namespace LanviTia.TenDukeClients.Services.Services
{
    public class LicensingServiceProvider : ILicensingServiceProvider
    {
        public ILicensingService CreateLicensingService(string localDataPath, string hardwareId, string baseFeatureName,
            IEntClient entClient, string baseUri, string clientId, string redirectUri,
            ILogger logger = null, string scope = "openid profile email", bool showRememberMe = false,
            bool allowInsecureCerts = false, int trialPeriodDays = 30)
        {
            // The constructor takes its arguments in a different order from this method's
            // parameters, so match them by name when editing either list.
            var service = new LicensingService(logger, entClient, baseUri, clientId, redirectUri, scope, showRememberMe,
                allowInsecureCerts, localDataPath, hardwareId, baseFeatureName, trialPeriodDays);
            // Reads the local license file right away, passing null and no date, so callers
            // receive a service whose license state is already loaded. Any exception thrown here
            // propagates out of this factory call.
            service.LoadLicenseFile(null, default(DateTimeOffset?));
            return service;
        }

        public IDeviceFeatureService CreateDeviceFeatureService(string baseUri, string clientId, string clientSecret, string username, string password,
            ILogger logger = null, string scope = "openid profile email")
        {
            var service = new DeviceFeatureService(logger, baseUri, clientId, clientSecret, username, password);
            return service;
        }
    }
}
