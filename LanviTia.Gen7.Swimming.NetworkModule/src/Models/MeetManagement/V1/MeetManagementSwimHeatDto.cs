/*
 * Describes one heat as a timed race. It carries event and heat identifiers with a race number,
 * event attributes such as gender, stroke, distance and round, the pool setup (length, unit, first
 * lane, far-end timing), start details, timing resolution and the per-lane results. Every property
 * is init-only.
 */
using System;
using System.Collections.Generic;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementSwimHeatDto
    {
        public int EventNumber { get; init; }
        public int HeatNumber { get; init; }
        public int RaceNumber { get; init; }
        public Gender Gender { get; init; }
        public string AgeGroup { get; init; }
        public int Distance { get; init; }
        public Stroke Stroke { get; init; }
        public EventRound Round { get; init; }
        public string EventTag { get; init; }
        public bool IsRelay { get; init; }
        public bool FalseStart { get; init; }
        public bool FarEndEnabled { get; init; }
        public FirstLane FirstLane { get; init; }
        public int Lengths { get; init; }
        public int PoolLength { get; init; }
        public PoolUnit PoolUnit { get; init; }
        /// <summary>
        /// StartTime is nullable, so a heat can carry no start time.
        /// </summary>
        public DateTime? StartTime { get; init; }
        public string StartType { get; init; }
        public int NumberOfRelaySwimmers { get; init; }
        public TimingResolution TimingResolution { get; init; }

        public IEnumerable<MeetManagementLaneDto> Lanes { get; init; }
    }
}
