#region Using

using LanviTia.Gen7.Swimming.Common.Enums;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.EventArguments;

/// <summary>
/// The event fired when the Gen7 hardware sends a swimmer touch or swimmer error event
/// </summary>
public class SwimTimingEventArgs : BaseGen7EventArgs
{
    #region Properties

    /// <summary>
    /// This flag gets set by the timing gui when the event loses focus 
    /// </summary>
    public bool IsClosed { get; set; }

    /// <summary>
    /// Lane this touch or error belongs to within CourseId.
    /// </summary>
    public int LaneNumber { get; set; }

    public uint TimeStamp { get; set; }

    public TimingEventType TimingEventType { get; set; }

    #endregion

    #region Methods

    public override string ToString()
    {
        var time = TimeSpan.FromTicks(TimeStamp);
        // TimeStamp is read as 100 ns ticks, and minutes wrap each hour. 12345678 gives
        // "00:01.234567"; uint.MaxValue gives "07:09.496729".
        return $"{time:mm\\:ss\\.ffffff}: {CourseId} {EventEnd} {LaneNumber} {TimingEventType} {(IsClosed ? "C" : "O")}";
    }

    #endregion
}
