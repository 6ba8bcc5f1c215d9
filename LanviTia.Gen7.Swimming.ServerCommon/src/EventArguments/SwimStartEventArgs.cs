#region Using

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.EventArguments;

/// <summary>
/// The event fired when the Gen7 hardware sends a Swim Start
/// </summary>
public class SwimStartEventArgs : BaseGen7EventArgs
{
    #region Properties

    /// <summary>
    /// AbsoluteTimeStamp and TimeStamp are both carried so that handlers can choose either.
    /// </summary>
    public uint AbsoluteTimeStamp { get; set; }

    /// <summary>
    /// This flag gets set by the timing gui when the event loses focus 
    /// </summary>
    public bool IsClosed { get; set; }

    public bool ManualStart { get; set; }

    /// <summary>
    /// The start message bytes as received, kept alongside the parsed values.
    /// </summary>
    public byte[] RawMessage { get; set; }

    /// <summary>
    /// Wall-clock time of the start, separate from the hardware time stamps.
    /// </summary>
    public DateTime StartTime { get; set; }

    public uint TimeStamp { get; set; }

    #endregion
}
