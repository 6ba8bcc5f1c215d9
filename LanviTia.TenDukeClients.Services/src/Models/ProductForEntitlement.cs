/*
 * Holds the values sent to attach a product to an entitlement. Refit's AliasAs renames each
 * property to its camelCase key when the object is written as form or query data.
 */
using System;
using System.Net.Http;
using System.Net.Mime;
using Refit;
using LanviTia.TenDukeClients.DesktopCommon.Models;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class ProductForEntitlement
    {
        [AliasAs("entitlementId")]
        public string EntitlementId { get; set; }

        [AliasAs("licensedItemCount")]
        public int LicensedItemCount { get; set; }

        [AliasAs("operation")]
        public string Operation { get; set; }


        [AliasAs("ownerOrganizationId")]
        public string OwnerOrganizationId { get; set; }

        /// <summary>
        /// Format "u" selects the universal sortable pattern yyyy-MM-dd HH:mm:ssZ.
        /// </summary>
        [AliasAs("validFrom"), Query(Format = "u")]
        public DateTimeOffset ValidFrom { get; set; }

        [AliasAs("validUntil"), Query(Format = "u")]
        public DateTimeOffset? ValidUntil { get; set; }
    }
}
