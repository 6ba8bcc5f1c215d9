namespace LanviTia.VirtualMeets.Common
{
    using System;

    /// <summary>
    /// Which fields of a LaneDataMessage changed. No code names a flag yet; None means nothing
    /// changed.
    /// </summary>
    [Flags]
    public enum LaneDataChangedFlags
    {
        None = 0
    }
}
