/*
 * Builds one finished simulated heat in a 25-yard pool. Lane results come from
 * `SplitTimesGenerator.GetLane`, and places are assigned once all lanes are present. A static
 * counter gives each heat a race number across every call.
 */
using System;
using System.Collections.Generic;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.FakeData
{
    public static class RaceGenerator
    {
        public const int PoolLength = 25;//yards
        public const PoolUnit PoolUnit = PoolUnit.Yards;
        /// <summary>
        /// Never reset in the code here, so numbers keep rising across events, sessions and meets
        /// for the life of the process.
        /// </summary>
        private static int _raceNumber = 1;

        public static SwimHeat GetHeat(int eventNumber, int heatNumber, int laneCount, Gender gender, int distance, Stroke stroke, bool isRelay, bool farEnd, IEnumerable<Athlete> athletes, bool includeSplits, bool turnOffSomeLanes, int? upperAge, int? lowerAge)
        {
            // Start time moves forward by event number times heat number minutes. For example,
            // event 3, heat 2 starts 6 minutes from now.
            SwimHeat heat = new SwimHeat
                {
                    HeatNumber = heatNumber,
                    RaceNumber = _raceNumber++,
                    TimingResolution = TimingResolution.Hundredths,
                    StartTime = DateTime.Now.AddMinutes(eventNumber * heatNumber),
                    StartType = StartType.FlashWithHorn,
                    RaceOptions = farEnd ? RaceOptions.BusyPool : RaceOptions.None,
                    Distance = distance,
                    IsRelay = isRelay,
                    PoolUnit = PoolUnit,
                    PoolLength = PoolLength,
                    StartEnd = TimingEventEnd.Front,
                    BackupComparisonInterval = new TimeSpan(0, 0, 0 ,0, 300),
                    Gender = gender,
                    Stroke = stroke,
                    Round = EventRound.Finals,
                    UpperAge = upperAge,
                    LowerAge = lowerAge
                };

            for (int i = 0; i < laneCount; i++)
            {
                var lane = SplitTimesGenerator.GetLane(distance, stroke, gender, isRelay, PoolLength, farEnd, athletes, includeSplits, turnOffSomeLanes);
                lane.LaneNumber = i + 1;
                lane.SwimHeat = heat;
                heat.Lanes.Add(lane);
            }
            // Places are set only after every lane has been added, so ranking covers the whole
            // heat.
            heat.SetPlaces();

            heat.PerformanceMetrics = new PerformanceMetrics();
            heat.IsFinished = true;
            return heat;
        }
    }
}
