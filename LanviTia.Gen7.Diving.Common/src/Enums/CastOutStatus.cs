namespace LanviTia.Gen7.Diving.Common.Enums
{
    /// <summary>
    /// How an award was treated when the dive was scored: counted (None) or cast out as one of
    /// the highest or lowest awards of its group.
    /// </summary>
    public enum CastOutStatus
    {
        None = 0,
        High = 1,
        Low = 2
    }
}
