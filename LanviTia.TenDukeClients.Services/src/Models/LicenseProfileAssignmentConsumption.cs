/*
 * Describes a response whose objects wrapper holds an array of consumption items. Each item has a
 * lease id, a validity window and a list of key/value reference entries, and every node carries
 * its own __objType string. No serialization attributes appear, so each property binds to the key
 * that matches its name as written.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseProfileAssignmentConsumption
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
            /// <summary>
            /// DateTime is a non-nullable value type, so a missing timestamp here or in edited,
            /// validFrom or validUntil leaves DateTime.MinValue, which readers should not take for
            /// a real bound.
            /// </summary>
            public DateTime authored { get; set; }
            public string authorId { get; set; }
            public string consumptionMode { get; set; }
            public DateTime edited { get; set; }
            public string editorId { get; set; }
            public string id { get; set; }
            public string leaseId { get; set; }
            public Referencefields referenceFields { get; set; }
            public DateTime validFrom { get; set; }
            public DateTime validUntil { get; set; }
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
