/*
 * Refit sends this object's properties under the AliasAs key names, and the Query attribute
 * formats the two dates.
 */
using Refit;
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseValidityChange
    {
        [AliasAs("change")]
        public string Change { get; set; }

        [AliasAs("operation")]
        public string Operation { get; set; }

        [AliasAs("ownerOrganizationId")]
        public string OwnerOrganizationId { get; set; }

        /// <summary>
        /// Format "u" converts to UTC and uses the sortable pattern: 10:00 at +02:00 becomes
        /// 08:00:00Z.
        /// </summary>
        [AliasAs("validFrom"), Query(Format = "u")]
        public DateTimeOffset ValidFrom { get; set; }

        [AliasAs("validUntil"), Query(Format = "u")]
        public DateTimeOffset ValidUntil { get; set; }
    }
}
