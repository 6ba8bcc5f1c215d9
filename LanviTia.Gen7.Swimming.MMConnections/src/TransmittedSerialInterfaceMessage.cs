using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.MMConnections.Services;

/// <summary>
/// A queued message with its send state. The sender fills FrameId; a client that waits for an answer
/// sets ReceivedData and then ResponseReceived.
/// </summary>
public class TransmittedSerialInterfaceMessage : ISerialInterfaceMessage
{
    private volatile bool _responseReceived;

    public TransmittedSerialInterfaceMessage(ISerialInterfaceMessage message)
    {
        Message = message;
    }

    public ISerialInterfaceMessage Message { get; }

    public ushort DeviceId => Message.DeviceId;

    public List<byte> Payload => Message.Payload;

    public List<byte> AllData => Message.AllData;

    public int Length => Message.Length;

    public bool AckRequested { get; set; }

    /// <summary>
    /// 1 while an acknowledged send is in flight, 0 when no ack was asked for, -1 when the send
    /// found the ack slot taken.
    /// </summary>
    public int FrameId { get; set; }

    public List<byte> ReceivedData { get; set; }

    public bool ResponseReceived
    {
        get => _responseReceived;
        set => _responseReceived = value;
    }
}
