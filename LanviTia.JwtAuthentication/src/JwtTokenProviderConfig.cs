/*
 * Bound from the JwtToken section. AccessTokenExpiration is in seconds, and the UTF-8 bytes of
 * Secret serve as the HMAC key for both signing and validating.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace LanviTia.JwtAuthentication
{
    public class JwtTokenProviderConfig
    {
        public const string DefaultConfigSectionName = "JwtToken";

        public int AccessTokenExpiration { get; set; }

        public string Audience { get; set; }

        [Required]
        [JsonPropertyName("Issuer")]
        public string Issuer { get; set; }

        [Required]
        [JsonPropertyName("Secret")]
        public string Secret { get; set; }
    }
}
