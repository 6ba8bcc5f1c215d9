namespace LanviTia.VirtualMeets.Common
{
    /// <summary>
    /// Where WindowSizeMessage docks the client window. No code names a member yet; None is the
    /// default of a new message.
    /// </summary>
    public enum ScreenDockPosition
    {
        None = 0
    }
}
