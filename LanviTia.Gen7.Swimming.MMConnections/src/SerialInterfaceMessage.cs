using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.MMConnections.Services;

/// <summary>
/// Callers add data to <see cref="Payload"/> after construction; <see cref="AllData"/> is built from
/// it on each read.
/// </summary>
public class SerialInterfaceMessage : ISerialInterfaceMessage
{
    public SerialInterfaceMessage(ushort deviceId, List<byte> payload)
    {
        DeviceId = deviceId;
        Payload = payload ?? new List<byte>();
    }

    public ushort DeviceId { get; }

    public List<byte> Payload { get; }

    public List<byte> AllData
    {
        get
        {
            var allData = new List<byte>(Payload.Count + 2) { (byte)(DeviceId >> 8), (byte)(DeviceId & 0xFF) };
            allData.AddRange(Payload);
            return allData;
        }
    }

    public int Length => Payload.Count + 2;
}
