/*
 * Holds a result wrapper whose objects.Items array lists license model records with names,
 * description, active flag, and author and edit stamps. This Item is a separate type from the Item
 * classes nested in the other response models, despite the shared name.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseModelResponse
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
            public string editorId { get; set; }
            public DateTime edited { get; set; }
            public string displayName { get; set; }
            public string description { get; set; }
            public bool active { get; set; }
            public string authorId { get; set; }
            public string name { get; set; }
            public string id { get; set; }
        }
    }
}
