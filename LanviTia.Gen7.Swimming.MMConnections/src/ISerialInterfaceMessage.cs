using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.MMConnections.Services;

/// <summary>
/// A message of the serial settings link: a device id and its payload (class, sub-device and
/// command bytes, then data).
/// </summary>
public interface ISerialInterfaceMessage
{
    ushort DeviceId { get; }

    List<byte> Payload { get; }

    /// <summary>
    /// Device id MSB, device id LSB, then the payload: the bytes that follow the frame's length,
    /// checksum and frame id.
    /// </summary>
    List<byte> AllData { get; }

    /// <summary>
    /// Number of bytes in <see cref="AllData"/>.
    /// </summary>
    int Length { get; }
}
