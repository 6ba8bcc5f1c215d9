/*
 * Pairs a contract type with an external contract id. Both keys are Required.Always, so Json.NET
 * rejects a payload lacking either one, and null values are left out when serializing.
 */
using Newtonsoft.Json;

#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.

namespace LanviTia.TenDukeClients.Services.Models
{
    public class Contract
    {
        [JsonProperty("type", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty("externalContractId", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string ExternalContractId { get; set; }
    }
}

#pragma warning restore CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
