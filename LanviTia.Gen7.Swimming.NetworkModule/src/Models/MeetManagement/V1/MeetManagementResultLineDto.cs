namespace LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1
{
    /// <summary>
    /// One line of an event or heat result; every field is text, as the meet management program
    /// formats it.
    /// </summary>
    public class MeetManagementResultLineDto
    {
        public string Age { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Rank { get; set; }
        public string TeamName { get; set; }
        public string Time { get; set; }
    }
}
