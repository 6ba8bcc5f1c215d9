using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// What DivingEventFormatter needs to build an event title; events and sub-events have it.
    /// </summary>
    public interface IFormattableDivingEvent
    {
        string AgeGroupString { get; }
        DivingBoard DivingBoard { get; }
        Gender EventGender { get; }
        EventRound EventRound { get; }
        EventType EventType { get; }
        bool IsSynchro { get; }
        int NumberOfRounds { get; }
        int SubEventCount { get; }
        string Tag { get; }
    }
}
