/*
 * Holds one postal address exchanged as JSON, with Json.NET attributes mapping each property to a
 * camelCase key. Only id is required. Every other key may be absent, and null properties are left
 * out when the object is serialized.
 */
using Newtonsoft.Json;
using System;

#pragma warning disable CS8618 // Non-nullable property must contain a non-null value when exiting constructor.

namespace LanviTia.TenDukeClients.Services.Models
{
    public class Address
    {
        [JsonProperty("authorId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorId { get; set; }

        [JsonProperty("country", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Country { get; set; }

        /// <summary>
        /// Nullable, so an absent "created" key stays null instead of becoming
        /// default(DateTimeOffset), and it is then omitted on output.
        /// </summary>
        [JsonProperty("created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }

        [JsonProperty("editorId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EditorId { get; set; }

        [JsonProperty("formatted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Formatted { get; set; }

        /// <summary>
        /// The only Required.Always key here: Json.NET throws when a payload without "id" is
        /// deserialized, while any other missing key just leaves its property null.
        /// </summary>
        [JsonProperty("id", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("locality", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Locality { get; set; }

        /// <summary>
        /// Behaves like Created: null when the key is absent and skipped when serializing.
        /// </summary>
        [JsonProperty("modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Modified { get; set; }

        [JsonProperty("postalCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PostalCode { get; set; }

        [JsonProperty("region", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Region { get; set; }

        [JsonProperty("streetAddress", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StreetAddress { get; set; }
    }
}

#pragma warning restore CS8618 // Non-nullable property must contain a non-null value when exiting constructor.
