/*
 * Record combining a session id, event number and heat number; two instances are equal only when
 * all three match.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record GetHeatIdInfo(int SessionId, int EventNumber, int HeatNumber);
