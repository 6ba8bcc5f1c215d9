namespace LanviTia.VirtualMeetClient.Enums
{
    /// <summary>
    /// State of one of the client's data inputs, shown by ConnectionStatusMessage. No code names a
    /// member yet; None is the default.
    /// </summary>
    public enum DataInputStatus
    {
        None = 0
    }
}
