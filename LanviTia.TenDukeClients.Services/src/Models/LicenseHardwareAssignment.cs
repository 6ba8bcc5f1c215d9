/*
 * Holds a result wrapper whose objects.Items array lists records pairing a hardwareId with an id,
 * author and authored time; Items stays null until it is assigned.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseHardwareAssignment
    {
        public string __objType { get; set; }
        public Objects objects { get; set; }
        public string resultCode { get; set; }

        public class Objects
        {
            public string __objType { get; set; }
            public Item[] Items { get; set; }
        }

        public class Item
        {
            public string __objType { get; set; }
            public DateTime authored { get; set; }
            public string hardwareId { get; set; }
            public string id { get; set; }
            public string authorId { get; set; }
        }
    }
}
