using System;
using System.Net.Http;
using System.Net.NetworkInformation;

namespace LanviTia.AutomaticUpdates
{
    /// <summary>
    /// Kind of package asked of the update server. Core is the program itself.
    /// </summary>
    public enum UpdateType
    {
        Core = 0
    }

    /// <summary>
    /// Asks the update server which version of a product is the latest and where to download it.
    /// The server publishes, per product and update type, "{product}/{type}/version.txt" (the
    /// version as text) and the package "{product}/{type}/{product}_{version}.zip".
    /// The server's address is a setting: UpdateServerUri, which starts from the environment
    /// variable LANVITIA_UPDATE_SERVER. Without an address, or with the server unreachable, there is
    /// no server: IsUpdateServerAvailable is false, GetLatestVersion gives null and
    /// GetLatestDownload throws InvalidOperationException.
    /// </summary>
    public static class AutomaticUpdateCheck
    {
        public const string UpdateServerVariable = "LANVITIA_UPDATE_SERVER";

        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public static Uri UpdateServerUri { get; set; } = ReadUpdateServerSetting();

        /// <summary>
        /// Whether the machine has a network connection that is up.
        /// </summary>
        public static bool IsInternetConnected()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Whether the update server answers at all.
        /// </summary>
        public static bool IsUpdateServerAvailable()
        {
            if (UpdateServerUri == null)
            {
                return false;
            }

            try
            {
                using (Client.GetAsync(UpdateServerUri).GetAwaiter().GetResult())
                {
                    return true;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
            {
                return false;
            }
        }

        /// <summary>
        /// The latest version of a product, or null when the server has none or cannot be reached.
        /// </summary>
        public static Version GetLatestVersion(string productName, UpdateType updateType = UpdateType.Core)
        {
            if (UpdateServerUri == null)
            {
                return null;
            }

            try
            {
                var text = Client.GetStringAsync(new Uri(UpdateServerUri, $"{productName}/{updateType}/version.txt"))
                    .GetAwaiter().GetResult();
                return Version.TryParse(text.Trim(), out var version) ? version : null;
            }
            catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// The address of the latest package of a product.
        /// </summary>
        public static string GetLatestDownload(string productName, UpdateType updateType = UpdateType.Core)
        {
            var version = GetLatestVersion(productName, updateType)
                ?? throw new InvalidOperationException(
                    $"No update server answers for {productName} (set {UpdateServerVariable}).");
            return new Uri(UpdateServerUri, $"{productName}/{updateType}/{productName}_{version}.zip").AbsoluteUri;
        }

        private static Uri ReadUpdateServerSetting()
        {
            var value = Environment.GetEnvironmentVariable(UpdateServerVariable);
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            // A trailing slash keeps the last path segment when the relative paths are added.
            return Uri.TryCreate(value.EndsWith("/") ? value : value + "/", UriKind.Absolute, out var uri) ? uri : null;
        }
    }
}
