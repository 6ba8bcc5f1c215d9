/*
 * Holds one permission that Newtonsoft.Json attributes map to camelCase JSON keys. Id and Name
 * must be present and non-null when deserializing, or an error is raised. The description and the
 * author, editor, created and modified fields are optional, and null values are dropped from
 * serialized output.
 */
using System;
using System.Security.Policy;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS1591 // Missing docs ok here
    public class Permission
    {
        [JsonProperty(PropertyName = "authorId", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorId { get; set; }


        /// <summary>
        /// Created and Modified are nullable, so an absent timestamp stays null rather than
        /// becoming DateTimeOffset.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }


        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }


        [JsonProperty(PropertyName = "editorId", NullValueHandling = NullValueHandling.Ignore)]
        public string EditorId { get; set; }


        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Id { get; set; }


        [JsonProperty(PropertyName = "modified", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Modified { get; set; }


        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Name { get; set; }
    }
#pragma warning restore CS1591 // Missing docs Warning restored
}
