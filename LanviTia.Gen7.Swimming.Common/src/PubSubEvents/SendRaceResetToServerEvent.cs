using Prism.Events;

namespace LanviTia.Gen7.Swimming.Common.PubSubEvents
{
    /// <summary>
    /// Contains the lanes with NO packets received for race reset
    /// </summary>
    /// <remarks>
    /// Was RacerResetMsgFromServer
    /// </remarks>
    public class SendRaceResetToServerEvent : PubSubEvent<RaceResetEventInfo>
    {
    }
}
