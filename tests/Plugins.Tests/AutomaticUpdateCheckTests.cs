using System;
using System.Net;
using System.Net.Sockets;
using LanviTia.AutomaticUpdates;
using Xunit;

namespace Plugins.Tests
{
    /// <summary>
    /// The update check that 040's window uses to download the client, with no update server
    /// answering (a closed port on this machine).
    /// </summary>
    public class AutomaticUpdateCheckTests
    {
        [Fact]
        public void Without_a_server_there_is_no_version_and_no_download()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var setting = AutomaticUpdateCheck.UpdateServerUri;
            AutomaticUpdateCheck.UpdateServerUri = new Uri($"http://localhost:{port}/updates/");
            try
            {
                Assert.False(AutomaticUpdateCheck.IsUpdateServerAvailable());
                Assert.Null(AutomaticUpdateCheck.GetLatestVersion("VirtualMeetClient"));
                Assert.Throws<InvalidOperationException>(() => AutomaticUpdateCheck.GetLatestDownload("VirtualMeetClient", UpdateType.Core));
            }
            finally
            {
                AutomaticUpdateCheck.UpdateServerUri = setting;
            }
        }
    }
}
