/*
 * Mirrors a response envelope made of a type tag, a result code and an objects wrapper whose Items
 * array holds hardware id records. There are no attributes, so binding relies on property names
 * matching the payload keys, which is why the names are lowercase or start with double
 * underscores.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
    public class HardwareInfoForEntitlementResponse
    {
        public string __objType { get; set; }
        public Objects objects { get; set; }
        public string resultCode { get; set; }

        public class Objects
        {
            public string __objType { get; set; }
            /// <summary>
            /// Null rather than empty when the payload has no Items key, so check it before
            /// iterating.
            /// </summary>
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
#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
}
