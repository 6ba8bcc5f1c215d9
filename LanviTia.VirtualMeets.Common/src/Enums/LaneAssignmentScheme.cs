namespace LanviTia.VirtualMeets.Common.Enums
{
    /// <summary>
    /// How a meet gives lanes to its teams. HostGuestWholePool: the host and the guest each swim
    /// in a whole pool of their own.
    /// </summary>
    public enum LaneAssignmentScheme
    {
        HostGuestWholePool = 0
    }
}
