using System;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// Represents the power state of the host device.
///
/// Fields that are a raw hardware measurement are Nullable and
/// represented as null when there is no value to report.
/// </summary>
public record PowerStateChangedEventInfo(
    Double BatteryPercent,
    Boolean IsCharging,
    Boolean IsOnExternalPower,
    Int32? Charge,
    Double? Current,
    Double? Temperature,
    Double? Voltage,
    Boolean IsLow,
    Double? Capacity);
