using System.Collections.Generic;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels;

/// <summary>
/// Represents what we need to send to the API endpoint to update a result
/// </summary>
public class MeetManagementApiResult
{
    public string EventName { get; set; }
    public string EventNumber { get; set; }
    public string HeatNumber { get; set; }
    public int Id { get; set; }

    /// <summary>
    /// Virtual so the data layer can load the lines lazily.
    /// </summary>
    public virtual IEnumerable<MeetManagementApiResultLine> Lines { get; set; }
    public EventRound Round { get; set; }
    public int SessionId { get; set; }
    public ResultType Type { get; set; }
}
