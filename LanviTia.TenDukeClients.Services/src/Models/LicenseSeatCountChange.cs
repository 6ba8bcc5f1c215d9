/*
 * Holds the four values of a seat-count change; Refit's AliasAs attributes rename each property to
 * its camelCase key, such as licensedItemCount, when Refit writes the object as form or query
 * data.
 */
using System.Net.Http;
using System.Net.Mime;
using Refit;
using LanviTia.TenDukeClients.DesktopCommon.Models;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseSeatCountChange
    {
        [AliasAs("change")]
        public string Change { get; set; }

        [AliasAs("operation")]
        public string Operation { get; set; }

        [AliasAs("ownerOrganizationId")]
        public string OwnerOrganizationId { get; set; }

        [AliasAs("licensedItemCount")]
        public int LicensedItemCount { get; set; }
    }
}
