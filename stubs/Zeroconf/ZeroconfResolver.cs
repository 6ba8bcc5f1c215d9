// Stand-in for Zeroconf (not served): browses mDNS for the hosts that offer a service type, through the
// served Makaretu.Dns.Multicast. Only the browse this product calls (ResolveAsync) is offered.
using System.Net;
using System.Net.NetworkInformation;
using Makaretu.Dns;

namespace Zeroconf
{
    public interface IService
    {
        string Name { get; }
        string ServiceName { get; }
        int Port { get; }
        int Ttl { get; }
        IReadOnlyList<IReadOnlyDictionary<string, string>> Properties { get; }
    }

    public interface IZeroconfHost
    {
        string DisplayName { get; }
        string Id { get; }
        string IPAddress { get; }
        IReadOnlyList<string> IPAddresses { get; }
        IReadOnlyDictionary<string, IService> Services { get; }
    }

    internal sealed class Service : IService
    {
        public string Name { get; set; }
        public string ServiceName { get; set; }
        public int Port { get; set; }
        public int Ttl { get; set; }
        public IReadOnlyList<IReadOnlyDictionary<string, string>> Properties { get; set; } = Array.Empty<IReadOnlyDictionary<string, string>>();
        public override string ToString() => $"{Name} ({ServiceName}) port {Port}";
    }

    internal sealed class ZeroconfHost : IZeroconfHost
    {
        public string DisplayName { get; set; }
        public string Id { get; set; }
        public string IPAddress => IPAddresses.FirstOrDefault();
        public List<string> Addresses { get; } = new();
        public IReadOnlyList<string> IPAddresses => Addresses;
        public Dictionary<string, IService> ServiceMap { get; } = new(StringComparer.OrdinalIgnoreCase);
        public IReadOnlyDictionary<string, IService> Services => ServiceMap;
        public override string ToString() => $"{DisplayName} {IPAddress}";
    }

    public static class ZeroconfResolver
    {
        /// <summary>
        /// Asks the local network (mDNS) who offers the service type (e.g. "_http._tcp.local.") and listens for
        /// answers during scanTime. Each answering host is handed to the callback as it answers (again when it
        /// answers again) and all are returned at the end. A failed send is tried again up to retries times,
        /// retryDelayMilliseconds apart. Cancelling the token ends the scan with OperationCanceledException.
        /// </summary>
        public static async Task<IReadOnlyList<IZeroconfHost>> ResolveAsync(string protocol, TimeSpan scanTime = default, int retries = 2,
            int retryDelayMilliseconds = 2000, Action<IZeroconfHost> callback = null, CancellationToken cancellationToken = default,
            NetworkInterface[] netInterfacesToSendRequestOn = null)
        {
            if (string.IsNullOrWhiteSpace(protocol)) throw new ArgumentNullException(nameof(protocol));
            if (scanTime == default) scanTime = TimeSpan.FromSeconds(2);
            var serviceType = new DomainName(protocol.TrimEnd('.'));
            var hosts = new Dictionary<string, ZeroconfHost>(StringComparer.OrdinalIgnoreCase);

            using var mdns = netInterfacesToSendRequestOn == null
                ? new MulticastService()
                : new MulticastService(all => all.Where(n => netInterfacesToSendRequestOn.Any(w => w.Id == n.Id)));
            mdns.AnswerReceived += (sender, e) =>
            {
                List<ZeroconfHost> answered;
                lock (hosts) answered = Collect(e, serviceType, protocol, hosts);
                foreach (var host in answered) callback?.Invoke(host);
            };
            mdns.Start();
            try
            {
                for (var attempt = 0; ; attempt++)
                {
                    try
                    {
                        mdns.SendQuery(serviceType, type: DnsType.PTR);
                        break;
                    }
                    catch (Exception) when (attempt < retries)
                    {
                        await Task.Delay(retryDelayMilliseconds, cancellationToken).ConfigureAwait(false);
                    }
                }
                await Task.Delay(scanTime, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                mdns.Stop();
            }

            lock (hosts) return hosts.Values.Cast<IZeroconfHost>().ToList();
        }

        // Reads the instances of the service type in one answer (PTR), their port and properties (SRV, TXT) and
        // the host's addresses (A/AAAA, else the sender's address); returns the hosts it touched.
        private static List<ZeroconfHost> Collect(MessageEventArgs e, DomainName serviceType, string protocol, Dictionary<string, ZeroconfHost> hosts)
        {
            var records = e.Message.Answers.Concat(e.Message.AdditionalRecords).ToList();
            var touched = new List<ZeroconfHost>();
            foreach (var pointer in records.OfType<PTRRecord>().Where(p => p.Name == serviceType))
            {
                var instance = pointer.DomainName;
                var srv = records.OfType<SRVRecord>().FirstOrDefault(r => r.Name == instance);
                if (srv == null) continue;
                var addresses = records.OfType<AddressRecord>().Where(a => a.Name == srv.Target).Select(a => a.Address).ToList();
                if (addresses.Count == 0 && e.RemoteEndPoint?.Address is { } sender) addresses.Add(sender);
                if (addresses.Count == 0) continue;

                var properties = records.OfType<TXTRecord>().Where(t => t.Name == instance)
                    .Select(t => (IReadOnlyDictionary<string, string>)t.Strings
                        .Select(s => s.Split('=', 2))
                        .GroupBy(kv => kv[0], StringComparer.OrdinalIgnoreCase)
                        .ToDictionary(g => g.Key, g => g.First().Length > 1 ? g.First()[1] : string.Empty, StringComparer.OrdinalIgnoreCase))
                    .ToList();

                var id = addresses.OrderBy(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6).First().ToString();
                if (!hosts.TryGetValue(id, out var host))
                    hosts[id] = host = new ZeroconfHost { Id = id, DisplayName = instance.Labels.FirstOrDefault() ?? instance.ToString() };
                foreach (var address in addresses.Select(a => a.ToString()))
                    if (!host.Addresses.Contains(address)) host.Addresses.Add(address);
                host.Addresses.Sort((a, b) => IPAddressOrder(a).CompareTo(IPAddressOrder(b)));
                host.ServiceMap[protocol] = new Service
                {
                    Name = instance.Labels.FirstOrDefault(),
                    ServiceName = protocol,
                    Port = srv.Port,
                    Ttl = (int)srv.TTL.TotalSeconds,
                    Properties = properties
                };
                if (!touched.Contains(host)) touched.Add(host);
            }
            return touched;
        }

        // IPv4 addresses first, as the product connects to the first one.
        private static int IPAddressOrder(string address) =>
            System.Net.IPAddress.TryParse(address, out var ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ? 0 : 1;
    }
}
