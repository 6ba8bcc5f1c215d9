/*
 * Flat record for one licensed item, combining descriptive and authoring fields with grant
 * details: a license id, a grant id, an active flag, a validity window and an item count. There
 * are no attributes, so binding relies on property names matching the payload keys.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
    public class LicensedItem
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
        public string licenseId { get; set; }
        public string grantId { get; set; }
        public bool active { get; set; }
        public DateTimeOffset validFrom { get; set; }
        public DateTimeOffset validUntil { get; set; }
        public int licensedItemCount { get; set; }
        /// <summary>
        /// Untyped, so nested relations are not bound to any class here.
        /// </summary>
        public object[] rel_Relations { get; set; }
    }
#pragma warning restore CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
}
