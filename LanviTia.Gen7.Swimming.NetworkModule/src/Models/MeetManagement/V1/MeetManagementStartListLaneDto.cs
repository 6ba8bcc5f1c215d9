/*
 * Holds one start-list lane: the lane number and the swimmer's name, team and age, with age kept
 * as a string.
 */
namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    public class MeetManagementStartListLaneDto
    {
        public string Age { get; set; }
        public string FirstName { get; set; }
        public int LaneNumber { get; set; }
        public string LastName { get; set; }
        public string Team { get; set; }
    }
}
