/*
 * Describes the start list for one heat: the event number and title, the heat number, and its
 * lanes, all set once at construction.
 */
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementStartListDto
    {
        public int EventNumber { get; init; }
        public string EventTitle { get; init; }
        public int HeatNumber { get; init; }
        public IEnumerable<MeetManagementStartListLaneDto> Lanes { get; init; }
    }
}
