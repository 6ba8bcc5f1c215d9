/*
 * Wraps one Transaction under the JSON key transaction. A payload without that key leaves
 * Transaction null, and a null Transaction is omitted when the container is serialized.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using LanviTia.TenDukeClients.Services.Converters;
using LanviTia.TenDukeClients.Services.Enums;
using LanviTia.TenDukeClients.Services.Utils;
using System.Reflection;

namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS1591 // Missing docs composite only
    public class TransactionContainer
    {
        /// <summary>
        /// Gets or sets Transaction.
        /// </summary>
        [JsonProperty(PropertyName = "transaction", NullValueHandling = NullValueHandling.Ignore)]
        public Transaction Transaction { get; set; }
    }
#pragma warning restore CS1591 // Missing docs Warning restored
}
