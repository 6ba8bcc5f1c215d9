/*
 * Holds one grant of actions under a permission, which Newtonsoft.Json maps to camelCase JSON
 * keys. Only Id is required when deserializing; PermissionId and the other reference fields stay
 * null when absent.
 */
using System;
using System.Security.Policy;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS1591 // Missing docs ok here
    public class PermissionGrantsForPermission
    {
        [JsonProperty(PropertyName = "authorId", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorId { get; set; }


        [JsonProperty(PropertyName = "created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }


        [JsonProperty(PropertyName = "editorId", NullValueHandling = NullValueHandling.Ignore)]
        public string EditorId { get; set; }


        /// <summary>
        /// A missing grantedActions key leaves the array null rather than empty.
        /// </summary>
        [JsonProperty(PropertyName = "grantedActions", NullValueHandling = NullValueHandling.Ignore)]
        public string[] GrantedActions { get; set; }


        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Id { get; set; }


        /// <summary>
        /// Unlike Created, Modified is not nullable. A missing key leaves default(DateTimeOffset),
        /// and NullValueHandling.Ignore never drops a non-null value, so that default is written
        /// back on serialization.
        /// </summary>
        [JsonProperty(PropertyName = "modified", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset Modified { get; set; }


        [JsonProperty(PropertyName = "permissionId", NullValueHandling = NullValueHandling.Ignore)]
        public string PermissionId { get; set; }
    }
#pragma warning restore CS1591 // Missing docs Warning restored
}
