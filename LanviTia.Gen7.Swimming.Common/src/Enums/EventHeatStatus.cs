using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Statuses run in order of progress from Empty to Scored; None is value 0 and means not yet known.
/// </summary>
public enum EventHeatStatus
{
    None,

    /// <summary>
    /// no results
    /// </summary>
    Empty,

    /// <summary>
    /// start values populated but no end/elapsed values
    ///
    /// this ~mostly~ meets meet data requirements for Race Display
    /// </summary>
    Started,

    /// <summary>
    /// end and elapsed values populated but race not scored (no place)
    /// </summary>
    Completed,

    /// <summary>
    /// event has score assigned (all swimmers) from timing screen
    ///
    /// this meets meet data requirements for 'scored' events
    /// </summary>
    Scored
}
