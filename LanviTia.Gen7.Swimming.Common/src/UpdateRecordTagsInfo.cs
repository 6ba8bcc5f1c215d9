using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;


namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Record tags updated for a meet
    /// </summary>
    /// <param name="RecordTags">Record tag</param>
    public record UpdateRecordTagsInfo(int MeetId, IEnumerable<RecordTag> RecordTags)
    {

    }
}
