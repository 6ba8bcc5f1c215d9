/*
 * Groups a hardware id with related author, lease, profile, entitlement and licensed item ids and
 * an optional creation time. It has no serializer attributes and no logic, only settable
 * properties.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
    public class HardwareInfo
    {
        public string HardwareId { get; set; }
        public DateTimeOffset? Created { get; set; }
        public string AuthorId { get; set; }
        public string LeaseId { get; set; }
        public string ProfileId { get; set; }
        public string EntitlementId { get; set; }
        public string LicensedItemId { get; set; }
    }
#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
}
