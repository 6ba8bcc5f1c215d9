namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// @Note: values must match Gen7.ProtocolXXX.Enums.device.NodeADCTypes
/// </summary>
public enum NodeAdcTypes : byte
{
    /// <summary>
    /// Values are byte codes that must equal the matching device type values; change them only
    /// together.
    /// </summary>
    Upwr = 0xA0,
    Usys712Det = 0xA1,
    Voltage = 0xA2,
    Usys7Det = 0xA3,
    Bandgap = 0xD7,
    Temperature = 0xD8,
    MoistureSensor = 0xD9,
    MoisturePin = 0xDA,
    UpstreamPin = 0xE0,
    Speaker1TestPt = 0xE7,
    Speaker2TestPt = 0xE8,

    // Sensor readings of the finish and start nodes.
    GyroX = 0xB0,
    GyroY = 0xB1,
    GyroZ = 0xB2,
    GyroXQuat = 0xB3,
    GyroYQuat = 0xB4,
    CapacitiveTouch = 0xC0,
    ColorLight = 0xC1,
    MotionPir = 0xC3,
    BatteryVoltage = 0xC4
}
