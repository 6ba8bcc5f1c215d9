using LanviTia.Gen7.Swimming.Common.DatabaseModels;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Notify update of a new or updated session
    /// </summary>
    public record UpdateSessionInfo(Session Session)
    {

    }
}
