/*
 * Holds one invitation to an organization's groups, which Newtonsoft.Json maps to camelCase JSON
 * keys. Seven fields are required: email, id, recipientName, organizationId and the group, client
 * role and organization role id lists. A payload that lacks any of them, or gives null for one,
 * fails to deserialize. The two enum fields travel as member names rather than numbers, and the
 * timestamps are nullable, so an absent one stays null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace LanviTia.TenDukeClients.Services.Models
{
#pragma warning disable CS1591 // Missing docs ok here
    public class OrganizationGroupInvitation
    {

        [JsonProperty(PropertyName = "authorId", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorId { get; set; }


        [JsonProperty(PropertyName = "claimedAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? ClaimedAt { get; set; }


        /// <summary>
        /// ClientData is kept as a raw string; nothing here parses it.
        /// </summary>
        [JsonProperty(PropertyName = "clientData", NullValueHandling = NullValueHandling.Ignore)]
        public string ClientData { get; set; }


        /// <summary>
        /// An empty JSON array satisfies Required.Always; only a missing key or an explicit null
        /// fails. The same holds for GroupIds and OrganizationRoleIds.
        /// </summary>
        [JsonProperty(PropertyName = "clientRoleIds", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public ICollection<string> ClientRoleIds { get; set; }


        [JsonProperty(PropertyName = "created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }


        [JsonProperty(PropertyName = "declinedAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? DeclinedAt { get; set; }


        [JsonProperty(PropertyName = "editorId", NullValueHandling = NullValueHandling.Ignore)]
        public string EditorId { get; set; }


        [JsonProperty(PropertyName = "email", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Email { get; set; }


        [JsonProperty(PropertyName = "groupIds", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public ICollection<string> GroupIds { get; set; }


        [JsonProperty(PropertyName = "id", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string Id { get; set; }


        /// <summary>
        /// InvitationCompletedUrl and MemberWelcomeUrl are plain strings and are not checked as
        /// URIs.
        /// </summary>
        [JsonProperty(PropertyName = "invitationCompletedUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string InvitationCompletedUrl { get; set; }


        [JsonProperty(PropertyName = "invitationScopeInformation", NullValueHandling = NullValueHandling.Ignore)]
        public string InvitationScopeInformation { get; set; }


        /// <summary>
        /// StringEnumConverter reads and writes the member name. A name with no matching member
        /// fails deserialization. The property is not nullable, so an absent key leaves the member
        /// whose value is zero.
        /// </summary>
        [JsonProperty(PropertyName = "invitationState", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Enums.InvitationState InvitationState { get; set; }


        [JsonProperty(PropertyName = "inviterName", NullValueHandling = NullValueHandling.Ignore)]
        public string InviterName { get; set; }


        /// <summary>
        /// Uses the same conversion as InvitationState: a missing memberStatus key leaves the
        /// zero-valued member rather than null.
        /// </summary>
        [JsonProperty(PropertyName = "memberStatus", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Enums.MemberStatus MemberStatus { get; set; }


        [JsonProperty(PropertyName = "memberWelcomeUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string MemberWelcomeUrl { get; set; }


        [JsonProperty(PropertyName = "modified", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Modified { get; set; }


        [JsonProperty(PropertyName = "organizationId", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string OrganizationId { get; set; }


        [JsonProperty(PropertyName = "organizationRoleIds", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public ICollection<string> OrganizationRoleIds { get; set; }


        [JsonProperty(PropertyName = "recipientCountryCode", NullValueHandling = NullValueHandling.Ignore)]
        public string RecipientCountryCode { get; set; }


        /// <summary>
        /// A plain bool: a missing key, or a JSON null that NullValueHandling.Ignore skips, leaves
        /// it false, and false is still written out on serialization.
        /// </summary>
        [JsonProperty(PropertyName = "recipientIsNewUser", NullValueHandling = NullValueHandling.Ignore)]
        public bool RecipientIsNewUser { get; set; }


        [JsonProperty(PropertyName = "recipientLanguageCode", NullValueHandling = NullValueHandling.Ignore)]
        public string RecipientLanguageCode { get; set; }


        [JsonProperty(PropertyName = "recipientName", NullValueHandling = NullValueHandling.Ignore, Required = Required.Always)]
        public string RecipientName { get; set; }


        [JsonProperty(PropertyName = "revokedAt", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? RevokedAt { get; set; }


        /// <summary>
        /// ValidFrom and ValidUntil are separate nullables; nothing here checks that one comes
        /// before the other.
        /// </summary>
        [JsonProperty(PropertyName = "validFrom", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? ValidFrom { get; set; }

        [JsonProperty(PropertyName = "validUntil", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? ValidUntil { get; set; }
#pragma warning restore CS1591 // Missing docs Warning restored
    }
}
