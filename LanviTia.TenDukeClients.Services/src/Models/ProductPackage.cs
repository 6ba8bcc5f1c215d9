/*
 * Plain holder for a product package and its license model, with no serialization attributes.
 * LicensedItemsIds has no initializer, so it stays null until a caller assigns a list.
 */
using System.Collections.Generic;

namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS1591 // Missing docs ok here
    public class ProductPackage
    {
        public string BaseName { get; set; }

        public string Description { get; set; }

        public string Id { get; set; }

        public bool IsSelected { get; set; }

        public List<string> LicensedItemsIds { get; set; }

        public string LicenseModelId { get; set; }

        public string LicenseModelName { get; set; }

        public string Name { get; set; }
    }
#pragma warning restore CS1591 // Missing docs Warning restored
}
