/*
 * Bundles a request type and event number with an optional heat number and team-score format.
 */
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.MMConnections.Services;

public record ServerRequest(
    RequestType RequestType,
    int EventNumber,
    int? HeatNumber,
    TeamScoreFormat? Format);
