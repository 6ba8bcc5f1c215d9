namespace LanviTia.StreamingScoreboard.CommonNetStd
{
    /// <summary>
    /// A pool of the aquatic timers (Pool1 to Pool4) or one of the multisport inputs (Multisport1
    /// to Multisport5). Each group must stay consecutive: the pipe server selects them by range.
    /// </summary>
    public enum PoolIdentifier
    {
        None = 0,
        Pool1,
        Pool2,
        Pool3,
        Pool4,
        Multisport1,
        Multisport2,
        Multisport3,
        Multisport4,
        Multisport5
    }

    /// <summary>
    /// A pool of one timer; equal when both parts are equal, so it can key a dictionary.
    /// </summary>
    public record struct PoolAndTimer(PoolIdentifier PoolIdentifier, int TimerNumber);
}
