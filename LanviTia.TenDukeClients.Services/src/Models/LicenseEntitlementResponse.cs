/*
 * Holds a result wrapper whose objects.Items array lists entitlement records, each with validity
 * dates, usage limits and a referenceFields list of key/value entries. Every level carries its own
 * __objType string. The types are plain settable properties with no logic, so any value, including
 * a null array or nested object, is kept exactly as assigned.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseEntitlementResponse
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
            public bool active { get; set; }
            /// <summary>
            /// An unset DateTime reads as DateTime.MinValue rather than null, so a date that was
            /// never assigned looks the same as that value.
            /// </summary>
            public DateTime authored { get; set; }
            public string authorId { get; set; }
            public DateTime edited { get; set; }
            public string editorId { get; set; }
            public string grantId { get; set; }
            public string id { get; set; }
            public int licensedItemCount { get; set; }
            public int maxAggregateUseCount { get; set; }
            public int maxAggregateUseTime { get; set; }
            public Referencefields referenceFields { get; set; }
            public DateTime validFrom { get; set; }
            public DateTime validUntil { get; set; }
        }

        public class Referencefields
        {
            public string __objType { get; set; }
            /// <summary>
            /// Entries is a plain array, so nothing stops two entries sharing the same key value,
            /// or an entry having a null key or value.
            /// </summary>
            public Entry[] Entries { get; set; }
        }

        public class Entry
        {
            public string __objType { get; set; }
            public Key key { get; set; }
            public Value value { get; set; }
        }

        public class Value
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        public class Key
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }
    }
}
