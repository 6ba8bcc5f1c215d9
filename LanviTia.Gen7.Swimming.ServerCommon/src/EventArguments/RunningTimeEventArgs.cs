namespace LanviTia.Gen7.Swimming.ServerCommon.EventArguments;

/// <summary>
/// The event fired when the Gen7 hardware sends a time stamp
/// </summary>
public class RunningTimeEventArgs : BaseGen7EventArgs
{
    #region Properties

    /// <summary>
    /// Raw hardware time stamp; no unit is fixed here.
    /// </summary>
    public uint TimeStamp { get; set; }

    #endregion
}
