/*
 * Record holding one duration in seconds. Nothing checks its range, so zero or negative values
 * pass through.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record StartXbeeTestSequenceRequest(int TimeInSeconds);
