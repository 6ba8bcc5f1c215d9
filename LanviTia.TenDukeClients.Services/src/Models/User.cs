/*
 * Maps a user JSON object to properties with Json.NET, using the camelCase names given in
 * JsonProperty. Email, FirstName, Id and LastName are Required.Always, so deserialization throws
 * when any of them is missing or null. Every other field is optional: when it is absent, the
 * property stays null, and a null property is left out when writing. Timestamps are nullable
 * DateTimeOffset, so "not set" stays distinct from a real time. FullName is computed and never
 * serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class User
    {
        [JsonProperty(PropertyName = "address", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Address Address { get; set; }

        [JsonProperty(PropertyName = "authorId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorId { get; set; }

        /// <summary>
        /// Null when the JSON has no "created" field, rather than DateTimeOffset.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }

        [JsonProperty(PropertyName = "displayName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DisplayName { get; set; }

        [JsonProperty(PropertyName = "editorId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EditorId { get; set; }

        [JsonProperty(PropertyName = "email", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty(PropertyName = "firstName", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string FirstName { get; set; }

        /// <summary>
        /// Last name first, e.g. LastName "Doe" and FirstName "Jane" give "Doe, Jane"; if both are
        /// null the result is ", ". JsonIgnore keeps it out of both reading and writing.
        /// </summary>
        [JsonIgnore]
        public string FullName => $"{LastName}, {FirstName}";

        /// <summary>
        /// Stays null, not an empty list, when the field is absent.
        /// </summary>
        [JsonProperty(PropertyName = "groupIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public List<string> GroupIds { get; set; }

        [JsonProperty(PropertyName = "id", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "lastName", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "lastSignOn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? LastSignOn { get; set; }

        [JsonProperty(PropertyName = "modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Modified { get; set; }

        [JsonProperty(PropertyName = "nickname", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Nickname { get; set; }

        [JsonProperty(PropertyName = "phoneNumber", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PhoneNumber { get; set; }

        [JsonProperty(PropertyName = "picture", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Picture { get; set; }

        [JsonProperty(PropertyName = "professionalTitle", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ProfessionalTitle { get; set; }

        [JsonProperty(PropertyName = "validFrom", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? ValidFrom { get; set; }

        /// <summary>
        /// Like the other optional timestamps, null here means the JSON gave no value; nothing in
        /// this class compares ValidFrom and ValidUntil or checks their order.
        /// </summary>
        [JsonProperty(PropertyName = "validUntil", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? ValidUntil { get; set; }
    }
}
