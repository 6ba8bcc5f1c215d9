/*
 * Models one organization that Newtonsoft.Json reads and writes under camelCase keys. Id and Name
 * are required, so a payload that lacks either or gives null fails to deserialize, while the other
 * fields stay null when absent. CustomerNumber is not stored: each read runs a regex over
 * Description and returns the bracketed digits, or an empty string.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace LanviTia.TenDukeClients.Services.Models
{
    /// <summary>
#pragma warning disable CS1591 // Missing docs ok here
    /// Represent an account in the system. Each account contains users and has permissions and a billing history.
    /// GET /organizations
    /// </summary>
    public class Organization
    {
        [JsonProperty(PropertyName = "authorId", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthorId { get; set; }


        [JsonProperty(PropertyName = "created", NullValueHandling = NullValueHandling.Ignore)]
        public DateTimeOffset? Created { get; set; }


        /// <summary>If populated, should contain string "Customer: [######]"</summary>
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


        [JsonProperty(PropertyName = "type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        /// <summary>Customer number extracted from the description.</summary>
        [JsonIgnore]
        public string CustomerNumber
        {
            get
            {                
                // A null Description is matched as an empty string, so the getter does not throw
                // and falls through to the empty result.
                Match match = _customerNumberRegex.Match(Description ?? string.Empty);
                if (!match.Success)
                {                    
                    // Text with no digits in square brackets, such as "Customer: [A1]" or
                    // "Customer: []", ends here and yields an empty string, never null.
                    return string.Empty;
                }

                // The leading .* is greedy, so the last bracketed number wins: "Customer: [12] ref
                // [345]" returns "345".
                return match.Groups["custNum"].Value;
            }
        }

#pragma warning restore CS1591 // Missing docs Warning restored

        /// <summary>
        /// This is an instance field, so each Organization builds its own compiled Regex. The
        /// pattern needs one or more digits between square brackets.
        /// </summary>
        private readonly Regex _customerNumberRegex = new Regex(@".*\[(?<custNum>\d+)\].*", RegexOptions.CultureInvariant | RegexOptions.Compiled);
    }
}
