namespace LanviTia.Gen7.Swimming.ServerCommon.EventArguments;

/// <summary>
/// The event fired when the gen7 hardware has sent a reset signal
/// Do not set a time, the hardware will not send one, other values you just don't know
/// </summary>
public class HardwareRaceResetEventArgs : BaseGen7EventArgs
{
}
