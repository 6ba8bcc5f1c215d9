/*
 * Opens and manages a TLS Thrift connection to a server on a fixed port, authenticating with a
 * client certificate loaded from embedded resources. OpenTransport builds a framed binary-protocol
 * stack over a TLS socket, stores the transport and client in base-class state, and opens it.
 * CloseAndReopenTransport uses that stored transport, so OpenTransport must have run first.
 */
using System;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.SharedData;
using LanviTia.Gen7.Swimming.Thrift.Properties;
using Microsoft.Extensions.Logging;
using System.Net;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using Thrift;
using Thrift.Protocol;
using Thrift.Transport;
using Thrift.Transport.Client;

namespace LanviTia.Gen7.Swimming.Thrift.ServerComm
{
    public class Win32ServerCommRouter : ServerCommRouter
    {
        private const int Win32Port = 7105;
        
        public Win32ServerCommRouter(IPAddress address, ILogger<Win32ServerCommRouter> commLogger) : base(address, Win32Port, commLogger)
        {

        }

        private static bool CertValidator(object sender, X509Certificate certificate, X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            return true;
        }

        /// <summary>
        /// Allow the user to manually close and reopen the Thrift transport
        /// </summary>
        public override async Task<bool> CloseAndReopenTransport()
        {
            Logger.LogInformation("Called CloseAndReopenTransport");
            try
            {
                Transport.Close();
                await Transport.OpenAsync();
                // Reset only after the reopen succeeds, so calls the circuit breaker blocked after
                // earlier failures can go through again.
                CircuitBreakerPolicy.Reset();
                return true;
            }
            catch (Exception e)
            {
                // Failures are reported through the false result, not rethrown.
                Logger.LogInformation(e.Message);
                return false;
            }
        }

        public override async Task OpenTransport()
        {
            ConnectionType = ServerConnectionType.Win32;
            var keyStorageFlags = X509KeyStorageFlags.Exportable | X509KeyStorageFlags.UserKeySet;
            var cert =
                new X509Certificate2(Resources.gen7Client, SharedDataConstants.ThriftSecret,
                    keyStorageFlags);
            // Setting both limits to int.MaxValue keeps large frames and messages from being
            // rejected by the default limits.
            var configuration = new TConfiguration
            {
                MaxFrameSize = int.MaxValue,
                MaxMessageSize = int.MaxValue
            };
            var socket = new TTlsSocketTransport(Address, Port, configuration, 12000, cert, CertValidator, null, SslProtocols.None);
            // The framed transport wraps the TLS socket and the binary protocol sits on top, so
            // each message is length-prefixed inside the encrypted stream.
            Transport = new TFramedTransport(socket);
            var protocol = new TBinaryProtocol(Transport);
            Client = new Gen7Timer.Client(protocol);
            try
            {
                await Client.OpenTransportAsync();
            }
            catch (Exception e)
            {
                // Logged and rethrown so callers still see the failure.
                Logger.LogDebug(e, "Failed to open transport");
                throw;
            }
        }
    }
}
