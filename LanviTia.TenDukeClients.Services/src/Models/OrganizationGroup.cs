/*
 * Holds one organization group that Newtonsoft.Json attributes map to camelCase JSON keys. Name
 * and Id are required: a payload that lacks either, or gives null for either, fails to
 * deserialize. The other fields stay null when absent, and null fields are left out when the group
 * is written.
 */
using System;
using System.Security.Policy;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS1591 // Missing docs ok here
    public class OrganizationGroup
    {

        /// <summary>
        /// Required.Always wins over NullValueHandling.Ignore when reading, so an explicit "name":
        /// null raises an error instead of being skipped.
        /// </summary>
        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Name { get; set; }


        [JsonProperty(PropertyName = "type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }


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
    }
#pragma warning restore CS1591 // Missing docs Warning restored
}
