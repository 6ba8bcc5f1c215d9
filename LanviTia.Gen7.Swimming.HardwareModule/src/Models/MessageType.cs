namespace LanviTia.Gen7.Swimming.HardwareModule.Models;

/// <summary>
/// Message type byte of the broadcast (inventory) messages of the timing bus.
/// </summary>
public enum MessageType : byte
{
    Command = 0x01,
    Data = 0x02,
    Acknowledge = 0x06,
    Error = 0x15
}
