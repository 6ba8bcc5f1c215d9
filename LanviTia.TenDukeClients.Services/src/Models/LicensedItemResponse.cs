/*
 * Response envelope made of a type tag, a result code and an objects wrapper whose Items each
 * describe a licensed item by name, display name, description and authoring data. Unlike
 * LicensedItem, these items have no grant, validity or count fields.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
    public class LicensedItemResponse
    {
        public string __objType { get; set; }
        public Objects objects { get; set; }
        public string resultCode { get; set; }

        public class Objects
        {
            public string __objType { get; set; }
            /// <summary>
            /// Null rather than empty when the payload omits Items.
            /// </summary>
            public Item[] Items { get; set; }
        }

        public class Item
        {
            public string __objType { get; set; }
            public DateTime authored { get; set; }
            public string editorId { get; set; }
            public DateTime edited { get; set; }
            public string displayName { get; set; }
            public string description { get; set; }
            public string authorId { get; set; }
            public string name { get; set; }
            public string id { get; set; }
        }
    }
#pragma warning restore CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
}
