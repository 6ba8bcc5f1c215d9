/*
 * Holds a result wrapper whose objects.Items array lists profile assignment records, each with a
 * validFrom time and a referenceFields list of key/value entries. It uses the same nesting as the
 * entitlement response, but all of its types are its own and distinct from those.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseProfileAssignment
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
            public string authorId { get; set; }
            public string id { get; set; }
            public Referencefields referenceFields { get; set; }
            /// <summary>
            /// Items here have a validFrom but no validUntil, unlike the entitlement items.
            /// </summary>
            public DateTime validFrom { get; set; }
        }

        public class Referencefields
        {
            public string __objType { get; set; }
            public Entry[] Entries { get; set; }
        }

        public class Entry
        {
            public string __objType { get; set; }
            public Key key { get; set; }
            public Value value { get; set; }
        }

        /// <summary>
        /// Key and Value have the same two properties but are separate types, so one cannot be
        /// assigned where the other is expected. The lowercase value property compiles because it
        /// differs in case from the class name.
        /// </summary>
        public class Key
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Value
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }
    }
}
