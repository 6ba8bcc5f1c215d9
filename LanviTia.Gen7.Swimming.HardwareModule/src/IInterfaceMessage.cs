using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.HardwareModule;

/// <summary>
/// A message to or from a timer board: the two-byte id of the device it is for (high byte first),
/// then the payload. AllData is what goes on the wire inside a bus frame.
/// </summary>
public interface IInterfaceMessage
{
    ushort DeviceId { get; set; }

    byte[] Payload { get; }

    IEnumerable<byte> AllData { get; }

    /// <summary>
    /// Number of bytes of AllData, as a byte.
    /// </summary>
    byte Length { get; }

    /// <summary>
    /// A copy whose payload can be changed without touching this message.
    /// </summary>
    IInterfaceMessage Copy();

    void SetPayload(byte[] newPayload);
}
