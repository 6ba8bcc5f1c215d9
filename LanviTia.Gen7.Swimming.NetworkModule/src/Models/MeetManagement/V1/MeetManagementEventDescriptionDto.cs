/*
 * Carries one event's description for the meet-management API: its number, distance, gender,
 * stroke, round, optional age bounds, relay settings and record times. Free-text Custom fields sit
 * beside the enum-typed Gender, Round and Stroke, and every property is init-only, so values are
 * fixed once the object is built.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.Enums;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementEventDescriptionDto
    {
        public string CustomAgeGroupString { get; init; }
        public string CustomGender { get; init; }
        public string CustomRound { get; init; }
        public string CustomStroke { get; init; }
        [Required] public int Distance { get; init; }
        [Required] public int EventNumber { get; init; }
        public Gender Gender { get; init; }
        public bool IsRelay { get; init; }
        /// <summary>
        /// LowerAge and UpperAge are nullable, so either age bound can be absent.
        /// </summary>
        public int? LowerAge { get; init; }

        public int NumberOfRelaySwimmers { get; init; }

        public int Order { get; init; }
        public IEnumerable<MeetManagementRecordTimeDto> RecordTimes { get; init; }
        public EventRound Round { get; init; }
        public Stroke Stroke { get; init; }
        public int? UpperAge { get; init; }
    }
}
