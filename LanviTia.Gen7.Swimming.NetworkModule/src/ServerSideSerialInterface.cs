/*
 * Answers network and hardware requests that arrive over the serial link. Each message for the
 * interchange device is routed by its first byte (1 for network, 2 for hardware), then by its
 * second and third bytes (sub-device and command), and replies begin with those same three bytes
 * before their binary payload. Network requests are answered by running the connmanctl tool and
 * parsing its text output into NetworkSettings or SsidInfo, or by writing and deleting Wi-Fi
 * passphrase files. A Wi-Fi scan fills _cachedSsids, which the later connect and disconnect
 * commands search by name, so a scan must come first. Every message received restarts a 15-second
 * timer; if the timer runs out, the port is cycled and the timer started again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.SharedData;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.NetworkModule
{
    public class ServerSideSerialInterface : SerialInterfaceBase
    {
        private readonly IServerDebugSettingsMonitor _debugSettingsMonitor;

        /// <summary>
        /// Results of the last Wi-Fi scan. This stays null until command 5 has run once, and each
        /// later scan replaces it whole.
        /// </summary>
        private List<SsidInfo> _cachedSsids;
        /// <summary>
        /// Token for the currently armed reopen timer. It is replaced on each reset, so only the
        /// newest timer can fire.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// The five patterns below each pull one "Key = value" entry out of a Wi-Fi service's
        /// detail text. Match takes the first occurrence in the whole text, and a missing key
        /// yields an empty group value rather than an error.
        /// </summary>
        private Regex WiFiImmutableRegex =
            new Regex("\\s*Immutable = (?<immutable>.*)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private Regex WiFiNameRegex = new Regex("\\s*Name = (?<name>.*)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Only the text between the square brackets is captured, for example " psk wps " from
        /// "Security = [ psk wps ]".
        /// </summary>
        private Regex WiFiSecurityRegex =
            new Regex("\\s*Security = \\[(?<security>.*)\\]", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private Regex WiFiStateRegex = new Regex("\\s*State = (?<state>.*)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Only a run of digits is captured, so the value can go straight to int.TryParse.
        /// </summary>
        private Regex WiFiStrengthRegex =
            new Regex("\\s*Strength = (?<strength>\\d+)", RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Environment variables that name the network tool run for the controller's requests and
        /// the folder its Wi-Fi passphrase files are written to.
        /// </summary>
        public const string ConnmanCtlPathVariable = "GEN7_CONNMANCTL_PATH";

        public const string ConnmanConfigDirectoryVariable = "GEN7_CONNMAN_CONFIG_DIRECTORY";

        /// <summary>
        /// The network tool: the timer's connmanctl unless the environment variable, or this
        /// setting, names another command.
        /// </summary>
        public string ConnmanCtlPath { get; set; } = Environment.GetEnvironmentVariable(ConnmanCtlPathVariable) ?? "/usr/bin/connmanctl";

        /// <summary>
        /// Where the Wi-Fi passphrase files go: the timer's connman folder unless the environment
        /// variable, or this setting, names another folder.
        /// </summary>
        public string ConnmanConfigDirectory { get; set; } =
            Environment.GetEnvironmentVariable(ConnmanConfigDirectoryVariable) ?? Path.Combine("/var", "lib", "connman");

        /// <summary>
        /// The debug settings monitor is only read in Initialize, to decide whether this interface
        /// starts at all.
        /// </summary>
        public ServerSideSerialInterface(IEventAggregator eventAggregator, IServerDebugSettingsMonitor debugSettingsMonitor,
            ILogger<ServerSideSerialInterface> logger) : base(eventAggregator, logger)
        {
            _debugSettingsMonitor = debugSettingsMonitor;
        }

        /// <summary>
        /// Turns the CRLF pairs used to build the passphrase file into Environment.NewLine, which
        /// on the Linux timer gives LF-only lines. On a platform whose NewLine is CRLF, the text is
        /// returned unchanged.
        /// </summary>
        private string Dos2Unix(string str)
        {
            return (str.Replace("\r\n", Environment.NewLine, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Returns null when the name would resolve outside ConnmanConfigDirectory (/var/lib/connman
        /// on the timer). For example, "../etc/x" resolves to "/var/lib/etc/x-psk.config", whose
        /// directory does not match, while "Pool" gives "/var/lib/connman/Pool-psk.config". Callers
        /// skip writing or deleting on null.
        /// </summary>
        private string GetPskConfigPath(string ssidName)
        {
            var baseFolder = Path.GetFullPath(ConnmanConfigDirectory);
            var fullPath = Path.GetFullPath(Path.Combine(baseFolder, ssidName + "-psk.config"));

            return string.Equals(Path.GetDirectoryName(fullPath), baseFolder, StringComparison.Ordinal) ? fullPath : null;
        }

        private static NetworkSettings ExtractNetworkSettings(List<string> ethernetSettings)
        {
            var newNetworkSettings = new NetworkSettings();

            var keyValues = ethernetSettings.Select(value => value.Split(new[] {" = "}, StringSplitOptions.None))
                .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Replace("[", string.Empty, StringComparison.OrdinalIgnoreCase)
                    .Replace("]", string.Empty, StringComparison.OrdinalIgnoreCase).Trim());

            foreach (var keyValuePair in keyValues)
            {
                string[] nameServers;

                // Keys are matched exactly, so entries such as "IPv4.Configuration" fall through
                // and are ignored. Properties the input never mentions keep NetworkSettings'
                // defaults.
                switch (keyValuePair.Key)
                {
                    case "Ethernet":
                        // The value is a comma-separated list of name=value pairs; the "Address"
                        // pair holds the MAC.
                        var properties = keyValuePair.Value.Split(',').Select(value => value.Split('='))
                            .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());

                        if (properties.TryGetValue("Address", out var macString))
                        {
                            // PhysicalAddress.Parse expects hyphen-separated upper-case hex, so
                            // "00:1a:2b:3c:4d:5e" is rewritten as "00-1A-2B-3C-4D-5E" before it is
                            // parsed into six bytes.
                            newNetworkSettings.MacAddress =
                                PhysicalAddress.Parse(macString.Replace(":", "-", StringComparison.OrdinalIgnoreCase).ToUpperInvariant())
                                    .GetAddressBytes();
                        }

                        continue;


                    case "IPv4":
                        Console.WriteLine(keyValuePair.Value);
                        var ipSettings = keyValuePair.Value.Split(',').Select(value => value.Split('='))
                            .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());

                        // "manual" marks the address as static, and "auto" or "dhcp" marks it as
                        // dynamic. Any other method leaves both flags at their defaults.
                        if (ipSettings.TryGetValue("Method", out var method))
                        {
                            if (method == "manual")
                            {
                                newNetworkSettings.IsDynamic = false;
                                newNetworkSettings.IsStatic = true;
                            }
                            else if (method is "auto" or "dhcp")
                            {
                                newNetworkSettings.IsDynamic = true;
                                newNetworkSettings.IsStatic = false;
                            }
                        }

                        if (ipSettings.TryGetValue("Address", out var ipAddress))
                        {
                            newNetworkSettings.IpAddress = ipAddress.Trim();
                        }

                        if (ipSettings.TryGetValue("Netmask", out var subnetMask))
                        {
                            newNetworkSettings.SubnetMask = subnetMask.Trim();
                        }

                        if (ipSettings.TryGetValue("Gateway", out var defaultGateway))
                        {
                            newNetworkSettings.DefaultGateway = defaultGateway.Trim();
                        }

                        break;

                    case "Nameservers":
                        // Only the first two servers are kept; any further ones are dropped.
                        nameServers = keyValuePair.Value.Split(',');

                        if (nameServers.Length >= 1)
                        {
                            newNetworkSettings.NameServer1 = nameServers[0].Trim();
                        }

                        if (nameServers.Length > 1)
                        {
                            newNetworkSettings.NameServer2 = nameServers[1].Trim();
                        }

                        break;

                    case "State":
                        // Both flags come from a single State value, so at most one of them is
                        // true.
                        newNetworkSettings.IsOnline = keyValuePair.Value == "online";
                        newNetworkSettings.IsConnected = keyValuePair.Value == "ready";

                        break;
                }
            }

            return newNetworkSettings;
        }

        public static IPAddress GetSubnetMask(int len)
        {
            var ba = new byte[4];

            for (var i = 4; i >= 1; i--)
            {
                for (var j = 8; j >= 1; j--)
                {
                    if (len > 0)
                    {
                        ba[4 - i] >>= 1;
                        ba[4 - i] |= 128;
                        len--;
                    }
                }
            }

            return (new IPAddress(ba));
        }

        public override bool Initialize()
        {
            // When the debug setting turns this interface off, neither the port nor the reopen
            // timer is started.
            if (_debugSettingsMonitor.CurrentSettings.DisableServerSideSerialInterface)
            {
                return (false);
            }

            var retVal = Initialize(false);

            // The reopen watchdog is armed only after the base initialisation reports success.
            if (retVal)
            {
                ResetReopenTask();
            }

            return (retVal);
        }

        /// <summary>
        /// Hardware command 1 replies {2,1,1} followed by one byte: the timing controller's
        /// BackplaneType, which is resolved from the container on each request. Any other command
        /// gets no reply.
        /// </summary>
        private Task ProcessHardwareMessage(IList<byte> message)
        {
            var subDeviceId = message[1];
            var commandCode = message[2];

            switch (commandCode)
            {
                case (1)
                    : // Request the sync type
                    var timingController = ContainerLocator.Current.Resolve<ITimingControllerInterface>();
                    var response = new SerialInterfaceMessage(SerialInterchangeDeviceId, new List<byte> {2, 1, 1});

                    response.Payload.Add((byte) timingController.BackplaneType);

                    EnqueueMessage(response);

                    break;
            }

            return (Task.CompletedTask);
        }

        /// <summary>
        /// The watchdog is reset before any filtering, so traffic for other device ids still counts
        /// as proof that the link is alive. Because this is async void, the caller does not wait
        /// for the connmanctl work to finish.
        /// </summary>
        protected override async void ProcessMessage(ushort deviceId, byte frameId, IList<byte> message)
        {
            ResetReopenTask();

            Logger.LogDebug(string.Format("SSSI: {0:X4} - {1}", deviceId, message.ToHexString()));

            if (deviceId != SerialInterchangeDeviceId)
            {
                return;
            }

            // Byte 0 is the device class. Bytes 1 and 2 are the sub-device and command, which the
            // handlers read, and any payload starts at index 3.
            var deviceClass = message[0];

            switch (deviceClass)
            {
                case (1):
                    await ProcessNetworkSettingsMessage(message);

                    break;

                case (2):
                    await ProcessHardwareMessage(message);

                    break;
            }
        }

        private async Task ProcessNetworkSettingsMessage(IList<byte> message)
        {
            var subDeviceId = message[1];
            var commandCode = message[2];

            switch (subDeviceId)
            {
                case (1):
                    switch (commandCode)
                    {
                        case (1):
                            try
                            {
                                // The first line of the services listing that mentions "ethernet"
                                // is taken, and everything from that word to the end of the line
                                // is the service identifier. Detail queries use that identifier.
                                var ethernetServiceList = await Trdx.GetCommandOutput(ConnmanCtlPath, "services");

                                var ethernetService = ethernetServiceList.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries)
                                    .FirstOrDefault(s => s.Contains("ethernet", StringComparison.OrdinalIgnoreCase));

                                if (ethernetService != null)
                                {
                                    var eth = ethernetService.Substring(ethernetService.IndexOf("ethernet", StringComparison.OrdinalIgnoreCase))
                                        .Trim();

                                    Logger.LogInformation("SSSI: eth " + eth);

                                    var ethernetSettings = await Trdx.GetCommandOutput(ConnmanCtlPath, "services " + eth);

                                    // The first line of the detail output is skipped, and the
                                    // remaining lines go to ExtractNetworkSettings. A parse
                                    // failure lands in the catch below, so no reply is sent.
                                    var ethernetSettingsList = ethernetSettings.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries)
                                        .Skip(1).ToList();

                                    var newNetworkSettings = ExtractNetworkSettings(ethernetSettingsList);

                                    Logger.LogInformation($"SSSI: ETH {newNetworkSettings}");

                                    var response = new SerialInterfaceMessage(SerialInterchangeDeviceId, new List<byte> {1, 1, 1});
                                    response.Payload.AddRange(newNetworkSettings.ToBinary());

                                    EnqueueMessage(response);
                                }
                            }
                            catch (Exception exc)
                            {
                                Logger.LogError(exc.Message);
                                Logger.LogError(exc.StackTrace);
                            }

                            break;

                        case (2):
                            {
                                // The payload after the three routing bytes is decoded and
                                // validated. Invalid settings are logged and dropped, with no
                                // reply either way.
                                var newNetworkSettings = NetworkSettings.FromBinary(message.Skip(3).ToList());

                                newNetworkSettings.ValidateAllSettings();

                                if (!newNetworkSettings.IsValid)
                                {
                                    Logger.LogInformation("SSSI: NewNetworkSettings Bad Settings");

                                    return;
                                }

                                var ethernetServiceStringList = await Trdx.GetCommandOutput(ConnmanCtlPath, "services");

                                var ethernetServiceList =
                                    ethernetServiceStringList.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries)
                                        .FirstOrDefault(s => s.Contains("ethernet", StringComparison.OrdinalIgnoreCase));

                                if (ethernetServiceList != null)
                                {
                                    var ethernetService = ethernetServiceList.Substring(ethernetServiceList.IndexOf("ethernet", StringComparison.OrdinalIgnoreCase)).Trim();

                                    // Dynamic settings only switch IPv4 to DHCP. Static settings
                                    // set address, mask and gateway first, and then the name
                                    // servers.
                                    if (newNetworkSettings.IsDynamic)
                                    {
                                        await Trdx.GetCommandOutput(ConnmanCtlPath,
                                            $"config {ethernetService} --ipv4 dhcp");
                                    }
                                    else
                                    {
                                        await Trdx.GetCommandOutput(ConnmanCtlPath,
                                            $"config {ethernetService} --ipv4 manual {newNetworkSettings.IpAddress} {newNetworkSettings.SubnetMask} {newNetworkSettings.DefaultGateway}");

                                        // When NameServer2 is empty, the trailing space it leaves
                                        // is trimmed off the command.
                                        await Trdx.GetCommandOutput(ConnmanCtlPath,
                                            $"config {ethernetService} --nameservers {newNetworkSettings.NameServer1} {newNetworkSettings.NameServer2}"
                                                .Trim());
                                    }
                                }
                            }

                            break;
                    }

                    break;

                case (2):
                    switch (commandCode)
                    {
                        case (1):
                            var wifiServiceStringList = await Trdx.GetCommandOutput(ConnmanCtlPath, "services");
                            
                            var wifiServiceList = wifiServiceStringList.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);

                            // Only a Wi-Fi line starting with *AO or *AR is chosen. These are
                            // connmanctl's marks for a favourite, auto-connecting service that is
                            // online or ready. If no such service exists, nothing is sent back.
                            var wifiService = wifiServiceList.FirstOrDefault(s => s.Contains("wifi", StringComparison.OrdinalIgnoreCase) &&
                                            (s.StartsWith("*AO", StringComparison.OrdinalIgnoreCase) || s.StartsWith("*AR", StringComparison.OrdinalIgnoreCase)));

                            if (wifiService != null)
                            {
                                var wifi = wifiService.Substring(wifiService.IndexOf("wifi", StringComparison.OrdinalIgnoreCase)).Trim();

                                Logger.LogInformation("SSSI: wifi " + wifi);

                                var wifiSettings = await Trdx.GetCommandOutput(ConnmanCtlPath, 
                                    "services " + wifi);

                                var wifiSettingsList = wifiSettings.Split(new[] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries)
                                    .Skip(1).ToList();

                                var newNetworkSettings = ExtractNetworkSettings(wifiSettingsList);

                                Logger.LogInformation($"SSSI: WiFi {newNetworkSettings}");

                                var response = new SerialInterfaceMessage(SerialInterchangeDeviceId, new List<byte> { 1, 2, 1 });
                                response.Payload.AddRange(newNetworkSettings.ToBinary());

                                EnqueueMessage(response);
                            }

                            break;

                        case (2):
                            {
                                // The settings are decoded and logged only; no command is run and
                                // no reply is sent.
                                var newNetworkSettings = NetworkSettings.FromBinary(message.Skip(3).ToList());

                                Logger.LogInformation($"W- {newNetworkSettings}");
                            }

                            break;

                        case (3):
                            {
                                // The SSID is looked up by exact name in the cached scan results.
                                // Before any scan, or for an unknown name, nothing happens.
                                var newSsidInfo = SsidInfo.FromBinary(message.Skip(3).ToList());
                                
                                var cachedSsidInfo = _cachedSsids?.FirstOrDefault(s => s.SsidName == newSsidInfo.SsidName);

                                if (cachedSsidInfo == null)
                                {
                                    break;
                                }

                                var disconnectOutput = await Trdx.GetCommandOutput(ConnmanCtlPath, "disconnect " + cachedSsidInfo.ServiceName);
                                
                            }
                            break;

                        case (4):
                            {
                                var newSsidInfo = SsidInfo.FromBinary(message.Skip(3).ToList());

                                var encryptedString = string.Empty;
                                // Connecting needs the service identifier from the cached scan, so
                                // an SSID missing from the cache is ignored.
                                var cachedSsidInfo = _cachedSsids?.FirstOrDefault(s => s.SsidName == newSsidInfo.SsidName);
                                
                                if (cachedSsidInfo == null)
                                {
                                    break;
                                }

                                // A blank password skips writing the file and goes straight to
                                // connect. A name that would resolve outside the config folder
                                // stops the whole request, including the connect.
                                if (!string.IsNullOrWhiteSpace(newSsidInfo.EncryptedPassword))
                                {
                                    var configPath = GetPskConfigPath(newSsidInfo.SsidName);

                                    if (configPath == null)
                                    {
                                        break;
                                    }

                                    // The password arrives encrypted and is decrypted with the
                                    // reversed shared Wi-Fi secret before it is written as the
                                    // passphrase.
                                    encryptedString = CryptoService.DecryptStringAES(newSsidInfo.EncryptedPassword,
                                        SharedDataConstants.WifiSecret.ReverseString());

                                    // The section name repeats the service identifier from the
                                    // scan, so the written passphrase applies to exactly that
                                    // service. The file is written before connect runs so that the
                                    // passphrase can be used by it.
                                    var securityData = "[service_" + cachedSsidInfo.ServiceName + "_managed_psk]\r\n" +
                                                       "  Type = wifi" + "\r\n" +
                                                       "  Name = " + newSsidInfo.SsidName + "\r\n" +
                                                       "  Passphrase = " + encryptedString;

                                    await System.IO.File.WriteAllTextAsync(configPath, Dos2Unix(securityData));
                                }

                                var connectOutput =
                                    await Trdx.GetCommandOutput(ConnmanCtlPath, "connect " + cachedSsidInfo.ServiceName);

                            }
                            break;

                        case (5):
                            await SendAvailableSSIDs();

                            break;

                        case (6):
                            // Deleting does not need the scan cache, only the SSID name.
                            // File.Delete does not treat a missing file as an error, and no reply
                            // is sent.
                            var deleteSsidInfo = SsidInfo.FromBinary(message.Skip(3).ToList());

                            var deleteConfigPath = GetPskConfigPath(deleteSsidInfo.SsidName);

                            if (deleteConfigPath != null)
                            {
                                File.Delete(deleteConfigPath);
                            }

                            break;
                    }

                    break;
            }
        }

        /// <summary>
        /// This is the continuation of the 15-second delay. The token check stops a timer that was
        /// replaced just as it fired from cycling the port. After CyclePort, the timer is armed
        /// again, so the port keeps being cycled every 15 seconds until messages arrive.
        /// </summary>
        private void ReopenPort(Task arg1, object arg2)
        {
            if (_cancellationTokenSource.Token.IsCancellationRequested)
            {
                return;
            }

            Logger.LogTraceWithCallerName();

            CyclePort();
            ResetReopenTask();
        }

        /// <summary>
        /// The previous timer is cancelled, and a fresh delay is started with the new token. The
        /// continuation is given the same token, so it is dropped if another reset comes within 15
        /// seconds.
        /// </summary>
        private void ResetReopenTask()
        {
            Logger.LogTraceWithCallerName();

            _cancellationTokenSource?.Cancel();

            _cancellationTokenSource = new CancellationTokenSource();

            Task.Delay(new TimeSpan(0, 0, 15), _cancellationTokenSource.Token).ContinueWith(ReopenPort, null, _cancellationTokenSource.Token);
        }

        /// <summary>
        /// Wi-Fi is enabled and a scan is started, and the method then waits two seconds for
        /// results before listing services. Each service line containing "wifi_" has its details
        /// queried one after another and parsed with the regexes.
        /// </summary>
        private async Task SendAvailableSSIDs()
        {
            var availableSsids = new List<SsidInfo>();

            var timingController = ContainerLocator.Current.Resolve<ITimingControllerInterface>();

            var wifiEnableOutput = await Trdx.GetCommandOutput(ConnmanCtlPath, "enable wifi");
            var wifiScanOutput = await Trdx.GetCommandOutput(ConnmanCtlPath, "scan wifi");

            await Task.Delay(2000);

            var wifiServiceStringList = await Trdx.GetCommandOutput(ConnmanCtlPath, "services");
            var wifiServiceList = wifiServiceStringList.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var s in wifiServiceList)
            {
                if (s.Contains("wifi_", StringComparison.OrdinalIgnoreCase))
                {
                    var wifiService = s.Substring(s.IndexOf("wifi_")).Trim();

                    var wifiSettings = await Trdx.GetCommandOutput(ConnmanCtlPath, 
                        "services " + wifiService);

                    var nameMatch = WiFiNameRegex.Match(wifiSettings).Groups["name"].Value.Trim();
                    var strengthMatch = WiFiStrengthRegex.Match(wifiSettings).Groups["strength"].Value.Trim();
                    var securityMatch = WiFiSecurityRegex.Match(wifiSettings).Groups["security"].Value.Trim();
                    var stateMatch = WiFiStateRegex.Match(wifiSettings).Groups["state"].Value.Trim();
                    var immutableMatch = WiFiImmutableRegex.Match(wifiSettings).Groups["immutable"].Value.Trim();

                    Logger.LogInformation("SSSI: " + nameMatch + ", " + strengthMatch + ", " + securityMatch + ", " + stateMatch + ", " +
                                          immutableMatch);

                    var signalStrength = 0;

                    if (int.TryParse(strengthMatch, out var intStrength))
                    {
                        // The 0–100 strength is divided into steps of 20, so 75 gives 3, 100 gives
                        // 5 and 19 gives 0. Text that does not parse gives 0.
                        signalStrength = intStrength / 20;
                    }

                    // Networks with no name, and networks whose security list lacks "psk", are
                    // left out of both the reply and the cache.
                    if (!string.IsNullOrWhiteSpace(nameMatch) && securityMatch.Contains("psk", StringComparison.OrdinalIgnoreCase))
                    {
                        availableSsids.Add(new SsidInfo
                        {
                            SsidName = nameMatch,
                            IsSecured = !securityMatch.Contains("none", StringComparison.OrdinalIgnoreCase),
                            SignalStrength = signalStrength,
                            IsConfigured = immutableMatch == "True",
                            IsOnline = stateMatch == "online",
                            IsConnected = stateMatch == "ready",
                            ServiceName = wifiService
                        });
                    }
                }
            }

            // Each network goes back as its own {1,2,5} message. The cache is replaced only after
            // all of them are queued.
            foreach (var ssidInfo in availableSsids)
            {
                var response = new SerialInterfaceMessage(SerialInterchangeDeviceId, new List<byte> { 1, 2, 5});

                response.Payload.AddRange(ssidInfo.ToBinary());

                EnqueueMessage(response);
            }

            _cachedSsids = availableSsids;
        }
    }
}
