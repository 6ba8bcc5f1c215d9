/*
 * Builds one simulated finals event and fills it with simulated heats. An age band and a
 * world-record time are picked first, and then `RaceGenerator.GetHeat` is called once per heat.
 * The same band and the same far-end flag are passed to every heat, so all heats of an event share
 * them. Each heat gets a back reference to the event before it is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.FakeData
{
    public static class EventGenerator
    {
        private static readonly Random _rand = new Random();
        
        public static SwimEvent GetEvent(int eventNumber, int heatCount, int laneCount, Gender gender, int distance, Stroke stroke, bool isRelay, bool farEnd, IList<Athlete> athletes, bool includeSplits, bool turnOffSomeLanes)
        {
            // `Next(8, 16)` yields 8 to 15, and `Next(lower, lower + 4)` yields lower to lower +
            // 3. For example, lower 10 gives upper 10 to 13, so upper is never below lower.
            int lower = _rand.Next(8, 16);
            int upper = _rand.Next(lower, lower + 4);

            SwimEvent evt = new SwimEvent
                {
                    EventNumber = eventNumber,
                    Round = EventRound.Finals,
                    Stroke = stroke,
                    Gender = gender,
                    Distance = distance,
                    IsRelay = isRelay,
                    PoolLength = RaceGenerator.PoolLength,
                    PoolUnit = RaceGenerator.PoolUnit,
                    NumberOfRelaySwimmers = isRelay ? 4 : 0,
                    LowerAge = lower,
                    UpperAge = upper,
                    StartEnd = TimingEventEnd.Front,
                    RaceOptions = farEnd ? RaceOptions.BusyPool : RaceOptions.None
                };

            bool farEndHigher;
            // The last split is taken as the record time; an event absent from the split table has
            // none and its record gets no time.
            var splits = SplitTimesGenerator.GetSplitsForEvent(gender, distance, stroke, isRelay, out farEndHigher);
            evt.RecordTimes.Add(new RecordTime { Code = "WR", OriginalCode = "WR", UsedForScoreboard = true, Time = splits?.Last()});
            

            // Heat numbers start at 1, and a `heatCount` of zero leaves the event with no heats.
            for (int i = 0; i < heatCount; i++)
            {
                var heat = RaceGenerator.GetHeat(eventNumber, i + 1, laneCount, gender, distance, stroke, isRelay, farEnd, athletes, includeSplits, turnOffSomeLanes, upper, lower);
                heat.SwimEvent = evt;
                evt.Heats.Add(heat);
            }

            return evt;
        }
    }
}
