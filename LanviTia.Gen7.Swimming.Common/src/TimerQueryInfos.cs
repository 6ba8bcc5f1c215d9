/*
 * Immutable positional records that carry the parameters of timer queries and the values those
 * queries return.
 */
using System;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common
{
    public record GetStartListInfo(int CourseId, int SessionId, int EventNumber, int HeatNumber) : ICourseControl;

    /// <summary>
    /// Callers may pass zero or more include names. Record equality compares this array by
    /// reference, not by its contents.
    /// </summary>
    public record GetSwimHeatByEventHeatNumberInfo(int SessionId, int EventNumber, int HeatNumber, params string[] Includes);
    public record GetSwimHeatByRaceNumberInfo(int SessionId, int RaceNumber, params string[] Includes);

    /// <summary>
    /// A record with no parameters, so any two instances compare equal.
    /// </summary>
    public record GetTimeOfDayInfo();

    public record GetTimerVoltagesAsyncResponseInfo(double Voltage, double Current);

    /// <summary>
    /// Each reading is nullable and may be null independently of the others.
    /// </summary>
    public record TimingBusIntegrityResultsResponse(
        double? Low, double? High, double? RTerm, double? RGround,
        double? LowScbd, double? HighScbd, double? RTermScbd, double? RGroundScbd);

    public record HardwareVersionInfo(short DeviceId, ProductTypeGen7 ProductType, string Version);
}
