using System.ComponentModel.DataAnnotations;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.Settings;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <summary>
    /// Session settings updated
    /// </summary>
    /// <param name="CourseId">course ID</param>
    /// <param name="SessionId">Index of session</param>
    /// <param name="SessionSpecificSettings">Settings specific to the session</param>
    public record UpdateSessionSettingsInfo([Range(1, 100)]int CourseId, int SessionId, SessionSpecificSettings SessionSpecificSettings);
}
