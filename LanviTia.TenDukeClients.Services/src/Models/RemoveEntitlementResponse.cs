/*
 * Mirrors a nested JSON response: a result code plus an objects wrapper whose Items array holds
 * records with a title, type, description, defaultEntitlement flag and key/value reference fields.
 * Properties bind by name, and every level carries an __objType string.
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
    public class RemoveEntitlementResponse
    {
        public string __objType { get; set; }
        public Objects objects { get; set; }
        /// <summary>
        /// resultCode is kept as a raw string; this model does not interpret it.
        /// </summary>
        public string resultCode { get; set; }

        /// <summary>
        /// Nested type of this model
        /// </summary>
        public class Objects
        {
            public string __objType { get; set; }
            public Item[] Items { get; set; }
        }

        /// <summary>
        /// Nested type of this model
        /// </summary>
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
            public Referencefields referenceFields { get; set; }
            public string description { get; set; }
            public string type { get; set; }
            public string title { get; set; }
            public string authorId { get; set; }
            /// <summary>
            /// defaultEntitlement is false when the key is absent.
            /// </summary>
            public bool defaultEntitlement { get; set; }
            public string id { get; set; }
        }

        /// <summary>
        /// Nested type of this model
        /// </summary>
        public class Referencefields
        {
            public string __objType { get; set; }
            /// <summary>
            /// Entries stays null when the response has no entries array.
            /// </summary>
            public Entry[] Entries { get; set; }
        }

        /// <summary>
        /// Nested type of this model
        /// </summary>
        public class Entry
        {
            public string __objType { get; set; }
            /// <summary>
            /// Key and Value each wrap one string, read as key.value and value.value.
            /// </summary>
            public Key key { get; set; }
            public Value value { get; set; }
        }

        /// <summary>
        /// Nested type of this model
        /// </summary>
        public class Key
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }

        /// <summary>
        /// Nested type of this model
        /// </summary>
        public class Value
        {
            public string __objType { get; set; }
            public string value { get; set; }
        }
    }
}
