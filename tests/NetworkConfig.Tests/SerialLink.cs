using System.Reflection;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.NetworkConfig.Services;
using LanviTia.Gen7.Swimming.NetworkModule;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.SharedData;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;
using DebugSettings = LanviTia.Gen7.Swimming.ServerCommon.Services.ServerDebugSettings.ServerDebugSettings;

namespace NetworkConfig.Tests;

/// <summary>
/// The timer's side of the link on a temp folder: the server's serial interface runs a stand-in
/// connmanctl (a script that records its arguments in calls.log and answers "services" from text
/// files beside it) and writes its Wi-Fi passphrase files to a connman folder there. The shared
/// data file with the Wi-Fi secret is written once, to a temp folder of its own.
/// </summary>
internal sealed class TimerSide : IDisposable
{
    public const string EthernetService = "ethernet_00142d000001_cable";
    public const string WifiService = "wifi_00142d000002_506f6f6c4e6574_managed_psk";

    static TimerSide()
    {
        var sharedDataFolder = Directory.CreateTempSubdirectory("netcfg-shared").FullName;
        AppDomain.CurrentDomain.ProcessExit += (_, _) => Directory.Delete(sharedDataFolder, true);
        var sharedData = Path.Combine(sharedDataFolder, "shareddata.json");
        File.WriteAllText(sharedData, """{ "WifiSecret": "test-wifi-secret" }""");
        SharedDataConstants.SettingsFilePath = sharedData;
        SharedDataConstants.Initialize();

        ContainerLocator.SetContainerExtension(() =>
        {
            var container = new UnityContainerExtension();
            container.RegisterInstance(typeof(ITimingControllerInterface), DispatchProxy.Create<ITimingControllerInterface, MultiLaneTimingController>());
            return container;
        });
    }

    public TimerSide(string portName)
    {
        Directory.CreateDirectory(ConnmanFolder);
        File.WriteAllText(ConnmanCtl, """
            #!/bin/sh
            d=$(dirname "$0")
            echo "$*" >> "$d/calls.log"
            if [ "$1" = services ]; then cat "$d/${2:-services}.txt"; fi
            """.ReplaceLineEndings("\n"));
        File.SetUnixFileMode(ConnmanCtl, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        File.WriteAllText(Path.Combine(Folder, "services.txt"), $"""
            *AO Wired                {EthernetService}
            *AR PoolNet              {WifiService}
            """);
        File.WriteAllText(Path.Combine(Folder, EthernetService + ".txt"), $"""
            /net/connman/service/{EthernetService}
              Type = ethernet
              State = online
              Ethernet = [ Method=auto, Interface=eth0, Address=00:14:2D:00:00:01, MTU=1500 ]
              IPv4 = [ Method=manual, Address=192.0.2.50, Netmask=255.255.255.0, Gateway=192.0.2.1 ]
              Nameservers = [ 192.0.2.1, 192.0.2.2 ]
            """);
        File.WriteAllText(Path.Combine(Folder, WifiService + ".txt"), $"""
            /net/connman/service/{WifiService}
              Type = wifi
              Security = [ psk ]
              State = ready
              Strength = 67
              Immutable = False
              Name = PoolNet
              Ethernet = [ Method=auto, Interface=wlan0, Address=00:14:2D:00:00:02, MTU=1500 ]
              IPv4 = [ Method=dhcp, Address=192.0.2.60, Netmask=255.255.255.0, Gateway=192.0.2.1 ]
              Nameservers = [ 192.0.2.1 ]
            """);

        Server = new ServerSideSerialInterface(new EventAggregator(), new DebugSettingsMonitor(), NullLogger<ServerSideSerialInterface>.Instance)
        {
            LinuxPortName = portName,
            ConnmanCtlPath = ConnmanCtl,
            ConnmanConfigDirectory = ConnmanFolder
        };
    }

    public string Folder { get; } = Directory.CreateTempSubdirectory("netcfg").FullName;

    public string ConnmanCtl => Path.Combine(Folder, "connmanctl");

    public string ConnmanFolder => Path.Combine(Folder, "connman");

    public ServerSideSerialInterface Server { get; }

    private readonly List<LinkClient> _clients = new();

    /// <summary>
    /// Waits (up to 3 s) for the stand-in connmanctl to have been run with these arguments.
    /// </summary>
    public bool WasRun(string arguments)
    {
        var log = Path.Combine(Folder, "calls.log");
        return SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllLines(log).Contains(arguments), 3000);
    }

    /// <summary>
    /// A client (021's serial interface) on the other end of the link; it is closed with the timer.
    /// </summary>
    public ClientSideSerialInterface Client(string portName, IEventAggregator eventAggregator = null)
    {
        var client = new LinkClient(eventAggregator ?? new EventAggregator()) { LinuxPortName = portName };
        _clients.Add(client);
        Xunit.Assert.True(client.Initialize());
        return client;
    }

    /// <summary>
    /// A client is closed only once the timer has acknowledged its last frame: a port closed while
    /// its reader is still at work throws on the reader's thread.
    /// </summary>
    public void Dispose()
    {
        foreach (var client in _clients)
        {
            SpinWait.SpinUntil(() => client.Acknowledged, 3000);
            client.Dispose();
        }

        Server.Dispose();
        Directory.Delete(Folder, true);
    }

    private sealed class LinkClient(IEventAggregator eventAggregator)
        : ClientSideSerialInterface(eventAggregator, NullLogger<ClientSideSerialInterface>.Instance)
    {
        public bool Acknowledged => _sentMessages[1] == null;
    }

    private sealed class DebugSettingsMonitor : IServerDebugSettingsMonitor
    {
        public IServerDebugSettings CurrentSettings { get; } = new DebugSettings();
    }
}

/// <summary>
/// The timing controller the server asks for the backplane type: a multi-lane backplane.
/// </summary>
public class MultiLaneTimingController : DispatchProxy
{
    protected override object Invoke(MethodInfo targetMethod, object[] args) =>
        targetMethod.Name == "get_" + nameof(ITimingControllerInterface.BackplaneType)
            ? BackplaneType.MultiLane
            : throw new NotSupportedException(targetMethod.Name);
}
