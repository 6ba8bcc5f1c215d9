using LanviTia.Gen7.Swimming.Common.Enums;

using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
///     Describes the status of electronic timing for a particular lane in the competition pool.
/// </summary>
/// <param name="LaneNumber">Lane number in the competition pool, beginning with lane number one (1).</param>
/// <param name="IsTurnedOff">Indicates that the particular lane has been turned off.</param>
/// <param name="NearEndTimingStatus">Electronic timing status for the near end of this lane.</param>
/// <param name="FarEndTimingStatus">Electronic timing status for the far end of this lane.</param>
public record ServerLaneStatus
(
    [JsonProperty] int          LaneNumber,
    [JsonProperty] bool         IsTurnedOff,
    TimingStatus                NearEndTimingStatus,
    TimingStatus                FarEndTimingStatus
);
