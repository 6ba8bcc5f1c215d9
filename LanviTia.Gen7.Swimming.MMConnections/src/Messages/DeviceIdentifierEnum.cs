namespace LanviTia.Gen7.Swimming.MMConnections.Messages;

/// <summary>
/// Device ids of the serial settings link.
/// </summary>
public enum DeviceIdentifierEnum : ushort
{
    /// <summary>
    /// The network/hardware settings parser at both ends; the only id SerialInterfaceBase accepts.
    /// </summary>
    SerialParser = 301
}
