/*
 * Runs the network settings tool's client jobs against the server side over a pseudo-terminal
 * pair. TimerSide holds the server on one end, hands out clients on the other, and lets tests
 * check the commands it ran and the files under ConnmanFolder. Each test gets a fresh pair and
 * server from the constructor, which also asserts that Initialize succeeded. The frame-level tests
 * drop the client and write raw bytes through a SerialPort, reading back the acks and replies
 * themselves.
 */
using System.Collections.Concurrent;
using System.IO.Ports;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.NetworkConfig.PubSubEvents;
using LanviTia.Gen7.Swimming.NetworkConfig.Services;
using LanviTia.Gen7.Swimming.SharedData;
using Prism.Events;
using Xunit;

namespace NetworkConfig.Tests;

/// <summary>
/// The jobs of the network settings tool, sent by its ClientSideSerialInterface (as its view models
/// call it) over a serial-port pair to the server's ServerSideSerialInterface.
/// </summary>
public sealed class NetworkConfigJobTests : IDisposable
{
    /// <summary>
    /// Given only to the Wi-Fi test's client; its NewSsidEvent delivers each network the scan
    /// finds.
    /// </summary>
    private readonly IEventAggregator _clientEvents = new EventAggregator();
    private readonly PtyPair _pair = new();
    private readonly TimerSide _timer;

    public NetworkConfigJobTests()
    {
        // The server holds end A; clients and raw ports use end B.
        _timer = new TimerSide(_pair.A);
        Assert.True(_timer.Server.Initialize());
    }

    public void Dispose()
    {
        // The server side is disposed before the pair it uses.
        _timer.Dispose();
        _pair.Dispose();
    }

    [Fact]
    public async Task Ethernet_wifi_and_backplane_reads_get_their_reply_frames()
    {
        var client = _timer.Client(_pair.B);

        var ethernet = await client.GetEthernetSettings();
        var wifi = await client.GetWiFiSettings();
        var backplane = await client.GetBackplaneType();

        Assert.Equal(("192.0.2.50", "255.255.255.0", "192.0.2.1", "192.0.2.1", "192.0.2.2", true),
            (ethernet.IpAddress, ethernet.SubnetMask, ethernet.DefaultGateway, ethernet.NameServer1, ethernet.NameServer2, ethernet.IsStatic));
        // The MAC bytes are formatted as hex pairs joined by '-'.
        Assert.Equal("00-14-2D-00-00-01", ethernet.MacAddress.ToHexString('-'));
        Assert.Equal(("192.0.2.60", true), (wifi.IpAddress, wifi.IsDynamic));
        Assert.Equal(BackplaneType.MultiLane, backplane);
    }

    /// <summary>
    /// params gathers the remaining InlineData strings. DHCP needs one command, while a static
    /// setup needs the manual address command plus a separate name-server command.
    /// </summary>
    [Theory]
    [InlineData(true, "config " + TimerSide.EthernetService + " --ipv4 dhcp")]
    [InlineData(false, "config " + TimerSide.EthernetService + " --ipv4 manual 192.0.2.70 255.255.255.0 192.0.2.1",
        "config " + TimerSide.EthernetService + " --nameservers 192.0.2.1")]
    public void Saved_ethernet_settings_configure_the_ethernet_service(bool dynamic, params string[] expectedCommands)
    {
        var client = _timer.Client(_pair.B);

        client.SetEthernetSettings(new NetworkSettings
        {
            IsDynamic = dynamic,
            IsStatic = !dynamic,
            IpAddress = "192.0.2.70",
            SubnetMask = "255.255.255.0",
            DefaultGateway = "192.0.2.1",
            NameServer1 = "192.0.2.1"
        });

        // Every expected command must have been run.
        Assert.All(expectedCommands, command => Assert.True(_timer.WasRun(command)));
    }

    [Fact]
    public async Task Wifi_network_is_scanned_joined_disconnected_and_forgotten()
    {
        var client = _timer.Client(_pair.B, _clientEvents);
        // Lets the test wait up to 5000 ms for the first network the event delivers.
        var found = new BlockingCollection<SsidInfo>();
        _clientEvents.GetEvent<NewSsidEvent>().Subscribe(found.Add);
        var pskFile = Path.Combine(_timer.ConnmanFolder, "PoolNet-psk.config");

        await client.GetAvailableWiFis();
        Assert.True(found.TryTake(out var network, 5000));
        Assert.Equal(("PoolNet", true, true, 3), (network.SsidName, network.IsSecured, network.IsConnected, network.SignalStrength));

        // The passphrase goes out as WifiViewModel.SaveWiFiSettings encrypts it.
        client.SetCurrentWiFi(new SsidInfo
        {
            SsidName = "PoolNet",
            EncryptedPassword = CryptoService.EncryptStringAES("lane-4-pass", SharedDataConstants.WifiSecret.ReverseString())
        });
        Assert.True(_timer.WasRun("connect " + TimerSide.WifiService));
        // The server decrypts the passphrase and writes it in plain form into the psk file named
        // after the network.
        Assert.Equal($"[service_{TimerSide.WifiService}_managed_psk]\n  Type = wifi\n  Name = PoolNet\n  Passphrase = lane-4-pass",
            File.ReadAllText(pskFile));

        client.SetDisconnectWiFi(new SsidInfo { SsidName = "PoolNet" });
        Assert.True(_timer.WasRun("disconnect " + TimerSide.WifiService));

        client.DeleteWifiNetwork(new SsidInfo { SsidName = "PoolNet" });
        // The file may go away after the call returns, so its removal is polled for up to 3 s.
        Assert.True(SpinWait.SpinUntil(() => !File.Exists(pskFile), 3000));
    }

    /// <summary>
    /// The client's "get backplane type" frame, FF 03 36 01 01 2D then 02 01 01 XORed with 0x35
    /// (checksum 0x36 XOR length 3); the bad copy carries checksum 0x37.
    /// </summary>
    [Theory]
    [InlineData(0x36, 0x11, true)]
    [InlineData(0x37, 0x21, false)]
    public void Frame_is_acknowledged_and_answered_only_with_a_good_checksum(byte checksum, byte ackFrameId, bool answered)
    {
        // A raw port on end B at 115200 baud, 8N1, stands in for the client. ReadTimeout makes
        // Read throw instead of blocking.
        using var peer = new SerialPort(_pair.B, 115200, Parity.None, 8, StopBits.One) { ReadTimeout = 1000 };
        peer.Open();

        peer.Write(new byte[] { 0xFF, 0x03, checksum, 0x01, 0x01, 0x2D, 0x37, 0x34, 0x34 }, 0, 9);

        var ack = Read(peer, 6);
        // Both frames are acked. With ack id 0x11 the third byte is 0x2F + 0x10 = 0x3F; with 0x21
        // it is 0x2F + 0x20 = 0x4F.
        Assert.Equal(new byte[] { 0xFF, 0x00, (byte)(0x2F + (ackFrameId & 0xF0)), ackFrameId, 0x01, 0x2D }, ack);
        peer.ReadTimeout = 500;
        // A reply counts as answered when six more bytes arrive within 500 ms; Record.Exception is
        // null only then.
        Assert.Equal(answered, Record.Exception(() => Read(peer, 6)) == null);
    }

    /// <summary>
    /// A device on a link of its own sends a "backplane type: serial" reply (02 01 01 02, frame id 0,
    /// checksum 0x38, payload XORed with 0x3C) that no request waits for, as the timer does when it
    /// answers a resent request twice; then it acks and answers the client's next request with it.
    /// </summary>
    [Fact]
    public async Task Reply_that_no_request_waits_for_is_dropped()
    {
        using var link = new PtyPair();
        var client = _timer.Client(link.B);
        using var device = new SerialPort(link.A, 115200, Parity.None, 8, StopBits.One) { ReadTimeout = 1000 };
        device.Open();
        var reply = new byte[] { 0xFF, 0x04, 0x38, 0x00, 0x01, 0x2D, 0x3E, 0x3D, 0x3D, 0x3E };

        device.Write(reply, 0, reply.Length);
        // Gives the unrequested reply time to arrive before any request is made.
        await Task.Delay(200);
        var backplane = client.GetBackplaneType();
        // The ack id is the request's frame id with 0x10 set, so a request id of 0x01 gives 0x11.
        var frameId = (byte)(Read(device, 9)[3] | 0x10);
        device.Write(new byte[] { 0xFF, 0x00, (byte)(0x2E + frameId), frameId, 0x01, 0x2D }, 0, 6);
        // The same reply bytes, now sent after the ack while the request waits, complete
        // GetBackplaneType.
        device.Write(reply, 0, reply.Length);

        Assert.Equal(BackplaneType.Serial, await backplane);
    }

    /// <summary>
    /// SerialPort.Read may return fewer bytes than asked, so reading loops until count bytes are
    /// in. A silent port throws once ReadTimeout passes.
    /// </summary>
    private static byte[] Read(SerialPort port, int count)
    {
        var data = new byte[count];
        for (var read = 0; read < count;)
        {
            read += port.Read(data, read, count - read);
        }

        return data;
    }
}
