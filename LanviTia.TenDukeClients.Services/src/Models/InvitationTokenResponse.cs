/*
 * Holds an email and its invitation token read from JSON. Both keys are Required.Always, so
 * Json.NET throws when deserializing a payload that lacks either one.
 */
using Newtonsoft.Json;

#pragma warning disable CS8618 // Non-nullable field must contain a non-null value when exiting constructor.

namespace LanviTia.TenDukeClients.Services.Models
{
    public class InvitationTokenResponse
    {
        [JsonProperty("email", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        [JsonProperty("token", Required = Required.Always, NullValueHandling = NullValueHandling.Ignore)]
        public string Token { get; set; }
    }
}

#pragma warning restore CS8618 // Non-nullable field must contain a non-null value when exiting constructor.
