namespace LanviTia.VirtualMeets.Common
{
    /// <summary>
    /// State of the race clock carried by StartMessage. No code names a member yet; None is the
    /// default of a new message.
    /// </summary>
    public enum RaceRunningState
    {
        None = 0
    }
}
