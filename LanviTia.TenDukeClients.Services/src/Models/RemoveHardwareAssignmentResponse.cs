/*
 * Mirrors a nested JSON response: a result code and an objects wrapper whose Items array holds
 * records. Each record carries a consumption mode, lease id, validity window, reuse flag and
 * key/value reference fields. Properties bind by name, and each level carries an __objType string.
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
    public class RemoveHardwareAssignmentResponse
    {
        public string __objType { get; set; }
        public Objects objects { get; set; }
        public string resultCode { get; set; }
        public class Objects
        {public string __objType { get; set; }
            public Item[] Items { get; set; }
        }

        public class Item
        {
            public string __objType { get; set; }
            public DateTime authored { get; set; }
            public string authorId { get; set; }
            public string consumptionMode { get; set; }
            public DateTime edited { get; set; }
            public string editorId { get; set; }
            public string id { get; set; }
            /// <summary>
            /// lastValidityIncrement is a plain int and is 0 when absent; its unit is not defined
            /// here.
            /// </summary>
            public int lastValidityIncrement { get; set; }
            public string leaseId { get; set; }
            public Referencefields referenceFields { get; set; }
            /// <summary>
            /// reused is false when the key is absent.
            /// </summary>
            public bool reused { get; set; }
            /// <summary>
            /// validFrom and validUntil are non-nullable DateTime values, so a missing key leaves
            /// DateTime.MinValue rather than null.
            /// </summary>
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
            /// <summary>
            /// Key and Value each wrap one string.
            /// </summary>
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
