using System.Collections.Generic;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;


namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Update Start List
    /// </summary>
    /// <param name="SessionId">Session containing events</param>
    /// <param name="StartLists">Start lists</param>
    public record UpdateStartListsInfo(int SessionId, IEnumerable<StartList> StartLists) { }
}
