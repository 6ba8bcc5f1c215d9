using System;

namespace LanviTia.Gen7.Diving.Models
{
    /// <summary>
    /// The port chosen for the meet-management link: the kind of output device and its id (the
    /// COM port).
    /// </summary>
    public class MeetManagementConnection
    {
        #region Properties

        public string IdString { get; set; }

        public Type OutputType { get; set; }

        #endregion
    }
}
