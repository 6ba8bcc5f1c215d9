/*
 * Declares immutable positional records that carry event and request data between components:
 * replay-save results, course measurement settings, node hardware readings, meet and
 * message-traffic notifications, and pace clock group requests. Being records, each compares by
 * value across all its properties.
 */
using System.Diagnostics.CodeAnalysis;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common;

// token types to pass around internally regarding analytics

#region save requests

public record LogReplayComplete(int EventNumber, int HeatNumber, int MeetId, int RaceId, int RaceNumber, int SessionId, bool Success);

#endregion

#region hardware/software control

public record MeasureModeInfo(int CourseId, bool MeasureModeOn, bool InputPowerOn, bool EnableSyncMessages);

public record NodeAdcReceivedEventInfo(byte Address, NodeAdcTypes AdcType, ushort Value, string InterfaceName);

/// <summary>
/// Serial is nullable, so this event can arrive without a serial number.
/// </summary>
public record NodSerialNumberReceivedEventInfo(byte Address, uint? Serial);

#endregion

#region "other" events

/// <summary>
/// With no properties, every instance compares equal to every other.
/// </summary>
public record NoopEventInfo;

public record MeetPropertiesChangedEventInfo(int CourseId, int MeetId, string Title);

public record MessageTrafficGeneratedEventInfo(bool Direction, string InterfaceName);

#endregion

#region workout requests

public record PaceClockAddGroupRequest(int WorkoutId, PaceClockWorkoutGroup GroupData);

#endregion
