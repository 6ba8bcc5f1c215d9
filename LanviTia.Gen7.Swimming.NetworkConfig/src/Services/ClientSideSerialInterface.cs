/*
 * Talks to the serial parser device over the inherited serial link to read and write Ethernet and
 * Wi-Fi settings, list Wi-Fi networks and query the backplane type. Each request is a payload that
 * starts with a three-byte header, followed by any settings in binary form. Query methods enqueue
 * the request, put the returned transmitted message into _messagesWaitingForResponse and poll it.
 * ProcessMessage handles incoming frames: it finds the waiting request with the same three-byte
 * header, stores the reply and flags it received. Network-list replies are not matched to a
 * request but published one SSID at a time as NewSsidEvent.
 */
using Microsoft.Extensions.Logging;
using Prism.Events;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.MMConnections.Messages;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using LanviTia.Gen7.Swimming.NetworkConfig.PubSubEvents;

namespace LanviTia.Gen7.Swimming.NetworkConfig.Services;

public class ClientSideSerialInterface : SerialInterfaceBase
{
    #region Constructors

    public ClientSideSerialInterface(IEventAggregator eventAggregator, ILogger<ClientSideSerialInterface> logger) :
        base(eventAggregator,
            logger)
    {
    }
    #endregion

    #region Methods

    public void DeleteWifiNetwork(SsidInfo wifiNetwork)
    {
        // Header 1 2 6 followed by the network's binary form.
        var message = new SerialInterfaceMessage((ushort)DeviceIdentifierEnum.SerialParser,
            new List<byte> { 1, 2, 6 });
        message.Payload.AddRange(wifiNetwork.ToBinary());
        // The returned task is not awaited, so the caller gets no confirmation; the view model
        // waits a fixed delay instead, and the other setters below work the same way.
        EnqueueMessage(message, true);
    }

    public async Task GetAvailableWiFis()
    {
        // No reply is polled for here, because replies with header 1 2 5 are published as
        // NewSsidEvent, one per network, and never mark a waiting request.
        var sentMessage = await EnqueueMessage(new SerialInterfaceMessage(
                (ushort)DeviceIdentifierEnum.SerialParser,
                new List<byte> { 1, 2, 5 }), true);
        _messagesWaitingForResponse.Remove(sentMessage);
    }

    public async Task<BackplaneType?> GetBackplaneType()
    {
        var t = await EnqueueMessage(new SerialInterfaceMessage((ushort)DeviceIdentifierEnum.SerialParser,
            new List<byte> { 2, 1, 1 }), true);

        // The request must be in the waiting list before a reply arrives, or ProcessMessage finds
        // nothing and drops the reply.
        _messagesWaitingForResponse.Add(t);
        return await Task.Run(async () =>
        {
            var loopCount = 0;
            while (loopCount < 10)
            {
                loopCount++;
                await Task.Delay(50);
                if (t.ResponseReceived)
                {
                    // Byte 3 is the first byte after the echoed header, so a reply 2 1 1 x yields
                    // (BackplaneType)x.
                    return (BackplaneType?)t.ReceivedData[3];
                }
            }
            return null;
        });
    }

    public async Task<SsidInfo> GetCurrentWiFi()
    {
        // SetDisconnectWiFi uses the same header 1 2 3, and matching is by header alone, so a
        // reply goes to whichever waiting request with that header is found first.
        var t = await EnqueueMessage(new SerialInterfaceMessage((ushort)DeviceIdentifierEnum.SerialParser,
            new List<byte> { 1, 2, 3 }), true);
        _messagesWaitingForResponse.Add(t);
        return await Task.Run(async () =>
        {
            var loopCount = 0;
            while (loopCount < 10)
            {
                loopCount++;
                await Task.Delay(50);
                if (t.ResponseReceived)
                {
                    // Skip(3) drops the header so FromBinary sees only the SSID data.
                    return SsidInfo.FromBinary(t.ReceivedData.Skip(3).ToList());
                }
            }
            return null;
        });
    }

    public async Task<NetworkSettings> GetEthernetSettings()
    {
        var t = await EnqueueMessage(new SerialInterfaceMessage((ushort)DeviceIdentifierEnum.SerialParser,
            new List<byte> { 1, 1, 1 }), true);
        _messagesWaitingForResponse.Add(t);

        // This is the same ten-times-50 ms poll as the other queries, run inline rather than
        // inside Task.Run.
        var loopCount = 0;
        while (loopCount < 10)
        {
            loopCount++;
            await Task.Delay(50);
            if (t.ResponseReceived)
            {
                return NetworkSettings.FromBinary(t.ReceivedData.Skip(3).ToList());
            }
        }

        return null;
    }

    /// <summary>
    /// The message must hold at least three bytes, or indexing throws. The method returns the first
    /// waiting request whose header equals the reply's first three bytes and removes it so the same
    /// request cannot take a second reply; it returns null when none matches.
    /// </summary>
    private TransmittedSerialInterfaceMessage GetTransmittedMessageForResponse(IList<byte> message)
    {
        var ret = _messagesWaitingForResponse.FirstOrDefault(m =>
            m.Payload.Count >= 3 && m.Payload[0] == message[0] && m.Payload[1] == message[1] && m.Payload[2] == message[2]);
        _messagesWaitingForResponse.Remove(ret);
        return ret;
    }

    public async Task<NetworkSettings> GetWiFiSettings()
    {
        var t = await EnqueueMessage(new SerialInterfaceMessage((ushort)DeviceIdentifierEnum.SerialParser,
            new List<byte> { 1, 2, 1 }), true);
        _messagesWaitingForResponse.Add(t);

        return await Task.Run(async () =>
        {
            var loopCount = 0;
            while (loopCount < 10)
            {
                loopCount++;
                await Task.Delay(50);
                if (t.ResponseReceived)
                {
                    return NetworkSettings.FromBinary(t.ReceivedData.Skip(3).ToList());
                }
            }
            return null;
        });
    }

    public override bool Initialize()
    {
        return base.Initialize(true);
    }

    protected override void ProcessMessage(ushort deviceId, byte frameId, IList<byte> message)
    {
        // Every incoming frame is logged as hex before filtering, including frames for other
        // devices.
        Logger.LogDebug($"CSSI: {StringHelpers.ToHexString(message, ' ')}");
        if (deviceId == (ushort)DeviceIdentifierEnum.SerialParser)
        {
            // Only types 1 and 2 are acted on; other types and other device ids are ignored.
            var messageType = message[0];
            switch (messageType)
            {
                case 1:
                case 2:
                    if (message[1] == 2 && message[2] == 5)
                    {
                        // this is a NewSSID message
                        EventAggregator.GetEvent<NewSsidEvent>()
                            .Publish(SsidInfo.FromBinary(message.Skip(3).ToList()));
                    }
                    else
                    {
                        // Any other reply of type 1 or 2 is taken as the answer to a waiting
                        // request and marks it received for the polling loop. A repeat reply to a
                        // request that was resent before its ack came back finds none and is dropped.
                        var sent = GetTransmittedMessageForResponse(message);
                        if (sent == null)
                        {
                            break;
                        }

                        // The data is stored before the flag is set, so a poller that sees
                        // ResponseReceived finds ReceivedData already filled.
                        sent.ReceivedData = message.ToList();
                        sent.ResponseReceived = true;
                    }

                    break;
                
            }
        }
    }

    public void SetCurrentWiFi(SsidInfo currentWiFi)
    {
        // Header 1 2 4 followed by the SSID, whose encrypted password the caller fills in for
        // networks that are not configured yet.
        var message = new SerialInterfaceMessage((ushort)DeviceIdentifierEnum.SerialParser,
            new List<byte> { 1, 2, 4 });
        message.Payload.AddRange(currentWiFi.ToBinary());
        EnqueueMessage(message, true);
    }

    public void SetDisconnectWiFi(SsidInfo wifiNetwork)
    {
        var message = new SerialInterfaceMessage((ushort)DeviceIdentifierEnum.SerialParser,
            new List<byte> { 1, 2, 3 });
        message.Payload.AddRange(wifiNetwork.ToBinary());
        EnqueueMessage(message, true);
    }

    public void SetEthernetSettings(NetworkSettings ethernetSettings)
    {
        var message = new SerialInterfaceMessage((ushort)DeviceIdentifierEnum.SerialParser,
            new List<byte> { 1, 1, 2 });
        message.Payload.AddRange(ethernetSettings.ToBinary());
        EnqueueMessage(message, true);
    }

    public void SetWifiSettings(NetworkSettings wiFiSettings)
    {
        var message = new SerialInterfaceMessage((ushort)DeviceIdentifierEnum.SerialParser,
            new List<byte> { 1, 2, 2 });
        message.Payload.AddRange(wiFiSettings.ToBinary());
        EnqueueMessage(message, true);
    }
    #endregion

    #region Private fields
    /// <summary>
    /// Requests awaiting a reply, added by the query methods and removed when ProcessMessage
    /// matches them.
    /// </summary>
    private readonly List<TransmittedSerialInterfaceMessage> _messagesWaitingForResponse = new();
    #endregion
}
