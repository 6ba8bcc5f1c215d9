using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using LanviTia.TenDukeClients.Services.Converters;
using LanviTia.TenDukeClients.Services.Enums;
using LanviTia.TenDukeClients.Services.Utils;
using System.Reflection;

namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS1591 // Missing docs composite only
    /// <summary>
    /// Represents a transaction, for reserve, approve, cancel, etc operations.
    /// </summary>
    public class Transaction
    {
        /// <summary>
        /// Id for the transaction.
        /// </summary>
        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Type for the transaction.
        /// </summary>
        [JsonProperty(PropertyName = "type", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Type { get; set; }

        /// <summary>
        /// External reference id for this transaction.
        /// </summary>
        [JsonProperty(PropertyName = "externalId", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string ExternalId { get; set; }

        /// <summary>
        /// Date transaction processed.
        /// </summary>
        [JsonProperty(PropertyName = "processed", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset Processed { get; set; }

        /// <summary>
        /// Gets or sets Contract.
        /// </summary>
        [JsonProperty(PropertyName = "contract", NullValueHandling = NullValueHandling.Ignore)]
        public Contract Contract { get; set; }

        /// <summary>
        /// Gets or sets Transaction item list.
        /// </summary>
        [JsonProperty(PropertyName = "items", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public List<LicenseTransactionItem> Items { get; set; }
    }
#pragma warning restore CS1591 // Missing docs Warning restored
}
