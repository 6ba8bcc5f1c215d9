/*
 * Carries a single start list together with the ID of its session.
 */
using LanviTia.Gen7.Swimming.Common.DatabaseModels;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Record equality compares both SessionId and StartList.
    /// </summary>
    public record UpdateStartListInfo(int SessionId, StartList StartList) { }
}
