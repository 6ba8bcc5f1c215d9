/*
 * Mirrors a nested JSON result whose root carries a result code and an objects wrapper with an
 * Items array. Each item has a title, a description, an active flag, a validity window and a list
 * of key/value reference entries. Binding is by property name, with an __objType string at every
 * level.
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
    public class ProductPackageResult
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

            public DateTimeOffset authored { get; set; }

            public string editorId { get; set; }

            public DateTimeOffset edited { get; set; }

            public Referencefields referenceFields { get; set; }
            public string description { get; set; }
            /// <summary>
            /// active is false when the key is absent.
            /// </summary>
            public bool active { get; set; }
            /// <summary>
            /// validFrom and validUntil are non-nullable DateTimeOffset values, so a missing key
            /// leaves default(DateTimeOffset) rather than null.
            /// </summary>
            public DateTimeOffset validFrom { get; set; }
            public string title { get; set; }

            public string authorId { get; set; }

            public string id { get; set; }

            public DateTimeOffset validUntil { get; set; }
        }

        public class Referencefields
        {
            public string __objType { get; set; }
            public Entry[] Entries { get; set; }
        }

        /// <summary>
        /// Key and Value each wrap one string, so an entry's text is read as entry.key.value and
        /// entry.value.value.
        /// </summary>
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
#pragma warning restore CS1591 // Missing docs Warning restored
}
