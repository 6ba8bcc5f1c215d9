namespace LanviTia.VirtualMeets.Common
{
    /// <summary>
    /// Kind of a MessageBase, set by each message's constructor. None is the value of messages
    /// whose constructor sets no kind.
    /// </summary>
    public enum MessageType
    {
        None = 0,
        Start = 1,
        RunningTime = 2,
        WindowSize = 3,
        LaneData = 4,
        EventHeat = 5,
        MeetSettings = 6
    }
}
