/*
 * Carries the results for one heat: the same shape as an event result, plus a required HeatNumber
 * string, so both numbers must be present for validation to pass.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using LanviTia.CommonData.Enums;

namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementHeatResultDto
    {
        public string EventName { get; set; }
        [Required] public string EventNumber { get; set; }
        [Required] public string HeatNumber { get; set; }
        public IEnumerable<MeetManagementResultLineDto> Lines { get; set; }
        public EventRound Round { get; set; }
    }
}
