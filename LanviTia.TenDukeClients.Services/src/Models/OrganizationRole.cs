/*
 * Holds one organization role that Newtonsoft.Json attributes map to camelCase JSON keys. Name and
 * Id are required, so deserialization fails when either is missing or null. Description,
 * Designator and the audit fields stay null when absent, and null values are omitted when the role
 * is serialized.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS1591 // Missing docs ok here
    public class OrganizationRole
    {
        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Name { get; set; }


        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }


        /// <summary>
        /// Designator is an optional plain string next to Name; nothing here links the two or
        /// checks its content.
        /// </summary>
        [JsonProperty(PropertyName = "designator", NullValueHandling = NullValueHandling.Ignore)]
        public string Designator { get; set; }


        [JsonProperty(PropertyName = "created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }


        [JsonProperty(PropertyName = "editorId", NullValueHandling = NullValueHandling.Ignore)]
        public string EditorId { get; set; }


        [JsonProperty(PropertyName = "authorId", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorId { get; set; }


        [JsonProperty(PropertyName = "modified", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Modified { get; set; }


        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Id { get; set; }
#pragma warning restore CS1591 // Missing docs Warning restored
    }
}
