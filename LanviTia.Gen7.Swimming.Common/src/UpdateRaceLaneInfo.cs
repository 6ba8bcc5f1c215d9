using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// NOT TO BE CONSIDERED BREAKING A CHANGE
/// DO NOT CHANGE WITHOUT NOTIFICATION/ANNOUNCEMENT
/// Directly affects serialization
/// </summary>
/// <param name="HeatId"></param>
/// <param name="LaneId"></param>
public record UpdateRaceLaneInfo(int HeatId, int LaneId);

/// <summary>
/// NOT TO BE CONSIDERED BREAKING A CHANGE
/// DO NOT CHANGE WITHOUT NOTIFICATION/ANNOUNCEMENT
/// Directly affects serialization
/// </summary>
/// <param name="HeatId"></param>
/// <param name="LaneId"></param>
/// <param name="PlaceAdjustmentFlags"></param>
/// <param name="IsSet"></param>
public record UpdateRaceLanePlaceAdjustmentInfo(int HeatId, int LaneId, PlaceAdjustmentFlags PlaceAdjustmentFlags, bool IsSet)
    : UpdateRaceLaneInfo(HeatId, LaneId);

/// <summary>
/// NOT TO BE CONSIDERED BREAKING A CHANGE
/// DO NOT CHANGE WITHOUT NOTIFICATION/ANNOUNCEMENT
/// Directly affects serialization
/// </summary>
/// <param name="HeatId"></param>
/// <param name="LaneId"></param>
/// <param name="Time"></param>
/// <param name="TimingEventType"></param>
/// <param name="SplitId"></param>
public record UpdateRaceLaneSplitTimeInfo(int HeatId, int LaneId, TimeSpan? Time, TimingEventType TimingEventType, int SplitId)
    : UpdateRaceLaneInfo(HeatId, LaneId)
{ }

/// <summary>
/// NOT TO BE CONSIDERED BREAKING A CHANGE
/// DO NOT CHANGE WITHOUT NOTIFICATION/ANNOUNCEMENT
/// Directly affects serialization
/// </summary>
/// <param name="HeatId"></param>
/// <param name="LaneId"></param>
/// <param name="Time"></param>
/// <param name="TimingEventType"></param>
public record UpdateRaceLaneTimeInfo(int HeatId, int LaneId, TimeSpan? Time, TimingEventType TimingEventType)
    : UpdateRaceLaneInfo(HeatId, LaneId);

/// <summary>
/// NOT TO BE CONSIDERED BREAKING A CHANGE
/// DO NOT CHANGE WITHOUT NOTIFICATION/ANNOUNCEMENT
/// Directly affects serialization
/// </summary>
/// <param name="HeatId"></param>
/// <param name="LaneId"></param>
public record UpdateRacePromoteBackupInfo(int HeatId, int LaneId)
    : UpdateRaceLaneInfo(HeatId, LaneId);

/// <summary>
/// NOT TO BE CONSIDERED BREAKING A CHANGE
/// DO NOT CHANGE WITHOUT NOTIFICATION/ANNOUNCEMENT
/// Directly affects serialization
/// </summary>
/// <param name="HeatId"></param>
/// <param name="LaneId"></param>
public record UpdateRaceRestoreOriginalPadInfo(int HeatId, int LaneId)
   : UpdateRaceLaneInfo(HeatId, LaneId);
