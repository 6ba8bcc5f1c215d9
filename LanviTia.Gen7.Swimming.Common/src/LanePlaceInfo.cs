using System.Diagnostics;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.Common
{
    /// <param name="Lane">Lane Number</param>
    /// <param name="Place">Place in Finish</param>
    /// <param name="Lengths">Lengths Completed</param>
    /// <param name="Flags"><see cref="PlaceAdjustmentFlags"/> for Place being reported</param>
    /// <param name="IsFinished">Swimmer has finished the race</param>
    /// <remarks>
    /// <para><see cref="Place"/> might be <see langword="null"/> when there is a Double Touch</para>
    /// </remarks>
    [DebuggerDisplay("{DebugDisplayString,nq}")]
    public record LanePlaceInfo
    (
        int Lane,
        int? Place,
        int Lengths,
        PlaceAdjustmentFlags Flags,
        bool IsFinished
    )
    {
        /// <summary>
        /// Shown by the debugger without quotes, e.g. lane 4, place 2, 8 lengths gives "4, 2, LN8".
        /// A null Place shows as BLANK. Flags and IsFinished are not shown.
        /// </summary>
        private string DebugDisplayString =>
            string.Format("{0}, {1}, LN{2}", Lane, Place.HasValue ? Place.Value.ToString() : "BLANK", Lengths);
    }


}
