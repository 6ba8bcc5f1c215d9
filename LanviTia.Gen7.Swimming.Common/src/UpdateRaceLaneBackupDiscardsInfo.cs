namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
/// NOT TO BE CONSIDERED BREAKING A CHANGE
/// DO NOT CHANGE WITHOUT NOTIFICATION/ANNOUNCEMENT
/// Directly affects serialization
/// </summary>
/// <param name="HeatId"></param>
/// <param name="LaneId"></param>
public record UpdateRaceLaneBackupDiscardsInfo(int HeatId, int LaneId, bool ShouldDiscardA, bool ShouldDiscardB, bool ShouldDiscardC)
    : UpdateRaceLaneInfo(HeatId, LaneId), IEquatable <UpdateRaceLaneBackupDiscardsInfo>

{

    /// <summary>
    /// Replaces the generated property; its name must keep matching the constructor parameter, or
    /// Deconstruct no longer binds to it.
    /// </summary>
    public bool ShouldDiscardA { get; init; } = ShouldDiscardA;

    public bool ShouldDiscardB { get; init; } = ShouldDiscardB;

    public bool ShouldDiscardC { get; init; } = ShouldDiscardC;
}
