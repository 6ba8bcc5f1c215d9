namespace LanviTia.Gen7.Swimming.ServerCommon.EventArguments;

/// <summary>
/// Gets signalled when a start comes in without a reset
/// </summary>
public class StartWithoutResetEventArgs : BaseGen7EventArgs
{
}
