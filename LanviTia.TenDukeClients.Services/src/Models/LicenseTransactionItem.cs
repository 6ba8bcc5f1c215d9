/*
 * Carries one license transaction line for Newtonsoft.Json, mapping each PascalCase property to a
 * camelCase JSON key.
 */
using Newtonsoft.Json;
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseTransactionItem
    {
        /// <summary>
        /// Required.Always makes deserialization throw when this key is missing or null; every
        /// property here except LicenseValidUntil has the same rule.
        /// </summary>
        [JsonProperty("id", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("externalId", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string ExternalId { get; set; }

        [JsonProperty("productId", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string ProductId { get; set; }

        [JsonProperty("quantity", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public int Quantity { get; set; }

        [JsonProperty("licenseValidFrom", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset LicenseValidFrom { get; set; }

        /// <summary>
        /// Optional: an absent key reads back as null, and a null value is left out when
        /// serializing.
        /// </summary>
        [JsonProperty("licenseValidUntil", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? LicenseValidUntil { get; set; }
    }
}
