/*
 * Carries the results for a whole event: its name, its number as a required string, its round, and
 * its result lines.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using LanviTia.CommonData.Enums;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementEventResultDto
    {
        public string EventName { get; set; }
        [Required] public string EventNumber { get; set; }
        public IEnumerable<MeetManagementResultLineDto> Lines { get; set; }
        public EventRound Round { get; set; }
    }
}
