/*
 * Describes one entitlement record bound to JSON keys through Json.NET attributes. No key is
 * required, so a payload missing any of them, including id, still deserializes and leaves strings
 * and timestamps null. IsDefault is a plain bool, so an absent key yields false, and serialization
 * always writes it because null handling never applies to a bool.
 */
using Newtonsoft.Json;
using System;

#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.

namespace LanviTia.TenDukeClients.Services.Models
{
    public class Entitlement
    {
        [JsonProperty("authorId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorId { get; set; }

        /// <summary>
        /// Null when the payload omits "created"; Modified behaves the same way.
        /// </summary>
        [JsonProperty("created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }

        [JsonProperty("description", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty("editorId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EditorId { get; set; }

        /// <summary>
        /// Unlike Address.Id, this is not Required.Always, so code reading Id must allow for null.
        /// </summary>
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Bound to the JSON key "defaultEntitlement". Because the property name differs from the key, renaming
        /// the property leaves the wire format unchanged.
        /// </summary>
        [JsonProperty("defaultEntitlement", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool IsDefault { get; set; }

        [JsonProperty("modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Modified { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}

#pragma warning restore CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
