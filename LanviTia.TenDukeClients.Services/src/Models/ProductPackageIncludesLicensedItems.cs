/*
 * Mirrors a nested JSON result and binds by property name, with no attributes. The root holds a
 * result code and an objects wrapper whose Items array lists entries with names and descriptions.
 * Each entry's relationAttributeObject carries a count and a list of key/value reference entries,
 * and every level repeats an __objType string.
 */
using System;
using System.Net.Http;
using System.Net.Mime;
using Refit;
using LanviTia.TenDukeClients.DesktopCommon.Constants;
using LanviTia.TenDukeClients.DesktopCommon.DataContracts;
using LanviTia.TenDukeClients.DesktopCommon.Models;

namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS1591 // Missing docs ok here
    public class ProductPackageIncludesLicensedItems
    {
        public string __objType { get; set; }
        public Objects objects { get; set; }
        public string resultCode { get; set; }
        /// <summary>
        /// Objects only wraps the Items array; an absent array stays null, not empty.
        /// </summary>
        public class Objects
        {public string __objType { get; set; }
            public Item[] Items { get; set; }
        }

        public class Item
        {
            public string __objType { get; set; }
            /// <summary>
            /// authored and edited are non-nullable DateTime values, so a missing key leaves
            /// DateTime.MinValue.
            /// </summary>
            public DateTime authored { get; set; }
            public string editorId { get; set; }
            public DateTime edited { get; set; }

            public string displayName { get; set; }
            public string description { get; set; }
            public Relationattributeobject relationAttributeObject { get; set; }
            public string authorId { get; set; }
            public string name { get; set; }
            public string id { get; set; }
        }

        public class Relationattributeobject
        {
            public string __objType { get; set; }
            public DateTime authored { get; set; }
            /// <summary>
            /// count is a plain int and is 0 when the key is missing.
            /// </summary>
            public int count { get; set; }
            public Referencefields referenceFields { get; set; }
            public string authorId { get; set; }
            public string id { get; set; }
        }

        public class Referencefields
        {
            public string __objType { get; set; }
            public Entry[] Entries { get; set; }
        }

        /// <summary>
        /// Each Entry pairs a Key and a Value object that each wrap one string, so reading a field
        /// means walking entry.key.value and entry.value.value.
        /// </summary>
        public class Entry
        {
            public string __objType { get; set; }
            public Value value { get; set; }
            public Key key { get; set; }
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
#pragma warning restore CS1591 // Missing docs Warning restored
}
