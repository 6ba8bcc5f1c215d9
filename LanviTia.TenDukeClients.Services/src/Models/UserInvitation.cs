using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace LanviTia.TenDukeClients.Services.Models
{
    /// <summary>
    /// Invitation record. Unlike User, its timestamps and RecipientIsNewUser are non-nullable value
    /// types, so an omitted field reads as DateTimeOffset.MinValue or false, and those defaults are
    /// always written out on serialization. A JSON null for one of them cannot be stored in the
    /// value type and makes deserialization fail. Email,
    /// RecipientName, InviterName, MemberWelcomeUrl, InvitationCompletedUrl and Id are
    /// Required.Always and must be present and non-null in both directions.
    /// </summary>
    public class UserInvitation
    {
        /// <summary>
        /// Gets or Sets InternalRoles
        /// </summary>
        [JsonProperty(PropertyName = "internalRoles", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<string> InternalRoles { get; set; }

        /// <summary>
        /// Gets or Sets Email
        /// </summary>
        [JsonProperty(PropertyName = "email", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        /// <summary>
        /// Time and date when the invitation was claimed
        /// </summary>
        /// <value>Time and date when the invitation was claimed</value>
        [JsonProperty(PropertyName = "claimedAt", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset ClaimedAt { get; set; }

        /// <summary>
        /// Gets or Sets MemberStatus
        /// </summary>
        [JsonProperty(PropertyName = "memberStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string MemberStatus { get; set; }

        /// <summary>
        /// Gets or Sets RecipientName
        /// </summary>
        [JsonProperty(PropertyName = "recipientName", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string RecipientName { get; set; }

        /// <summary>
        /// Time and date when the invitation was declined
        /// </summary>
        /// <value>Time and date when the invitation was declined</value>
        [JsonProperty(PropertyName = "declinedAt", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]        
        public DateTimeOffset DeclinedAt { get; set; }

        /// <summary>
        /// Time and date when the invitation was revoked
        /// </summary>
        /// <value>Time and date when the invitation was revoked</value>
        [JsonProperty(PropertyName = "revokedAt", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]        
        public DateTimeOffset RevokedAt { get; set; }

        /// <summary>
        /// Gets or Sets InviterName
        /// </summary>
        [JsonProperty(PropertyName = "inviterName", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string InviterName { get; set; }

        /// <summary>
        /// Gets or Sets ClientData
        /// </summary>
        [JsonProperty(PropertyName = "clientData", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ClientData { get; set; }

        /// <summary>
        /// Gets or Sets RecipientLanguageCode
        /// </summary>
        [JsonProperty(PropertyName = "recipientLanguageCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RecipientLanguageCode { get; set; }

        /// <summary>
        /// Gets or Sets MemberWelcomeUrl
        /// </summary>
        [JsonProperty(PropertyName = "memberWelcomeUrl", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string MemberWelcomeUrl { get; set; }

        /// <summary>
        /// Gets or Sets InvitationCompletedUrl
        /// </summary>
        [JsonProperty(PropertyName = "invitationCompletedUrl", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string InvitationCompletedUrl { get; set; }

        /// <summary>
        /// Gets or Sets RecipientCountryCode
        /// </summary>
        [JsonProperty(PropertyName = "recipientCountryCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string RecipientCountryCode { get; set; }

        /// <summary>
        /// Gets or Sets InvitationState
        /// </summary>
        [JsonProperty(PropertyName = "invitationState", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string InvitationState { get; set; }

        /// <summary>
        /// Gets or Sets RecipientIsNewUser
        /// </summary>
        [JsonProperty(PropertyName = "recipientIsNewUser", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool RecipientIsNewUser { get; set; }

        /// <summary>
        /// Gets or Sets InvitationScopeInformation
        /// </summary>
        [JsonProperty(PropertyName = "invitationScopeInformation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string InvitationScopeInformation { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [JsonProperty(PropertyName = "id", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Object creation timestamp
        /// </summary>
        /// <value>Object creation timestamp</value>
        [JsonProperty(PropertyName = "created", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]        
        public DateTimeOffset Created { get; set; }

        /// <summary>
        /// Modifier user&#39;s unique identifier
        /// </summary>
        /// <value>Modifier user&#39;s unique identifier</value>
        [JsonProperty(PropertyName = "editorId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]        
        public string EditorId { get; set; }

        /// <summary>
        /// Author user&#39;s unique identifier
        /// </summary>
        /// <value>Author user&#39;s unique identifier</value>
        [JsonProperty(PropertyName = "authorId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]        
        public string AuthorId { get; set; }

        /// <summary>
        /// Object modification timestamp
        /// </summary>
        /// <value>Object modification timestamp</value>
        [JsonProperty(PropertyName = "modified", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]        
        public DateTimeOffset Modified { get; set; }

        /// <summary>
        /// Gets or Sets ValidUntil
        /// </summary>
        [JsonProperty(PropertyName = "validUntil", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset ValidUntil { get; set; }

        /// <summary>
        /// Gets or Sets ValidFrom
        /// </summary>
        [JsonProperty(PropertyName = "validFrom", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset ValidFrom { get; set; }
        /// <summary>
        /// Collects any JSON members that match no declared property and writes them back on
        /// serialization, so unknown fields survive a round trip.
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, Object> AdditionalProperties
        {
            get { return _additionalProperties; }
            // Assigning null here means the extra members are neither captured nor written, so
            // keep the dictionary non-null.
            set { _additionalProperties = value; }
        }
        /// <summary>
        /// Initialized up front so extension data can be added without a null check.
        /// </summary>
        private IDictionary<string, Object> _additionalProperties = new Dictionary<string, Object>();
    }
}
