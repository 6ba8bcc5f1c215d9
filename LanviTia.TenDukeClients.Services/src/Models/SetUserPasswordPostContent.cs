/*
 * Holds a password-setting request whose three properties Refit sends under their AliasAs keys.
 */
using System.Security.Policy;
using Newtonsoft.Json;
using Refit;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class SetUserPasswordPostContent
    {
        /// <summary>
        /// Only the password must be given, and there is no parameterless constructor. For example,
        /// new SetUserPasswordPostContent("x") gives validate true and resetExisting false.
        /// </summary>
        public SetUserPasswordPostContent(string password, bool validate = true, bool resetExisting = false)
        {
            this.Password = password;
            this.Validate = validate;
            this.ResetExisting = resetExisting;
        }

        /// <summary>
        /// Set Password.
        /// </summary>
        [AliasAs("password")]
        public string Password { get; set; }

        /// <summary>
        /// To validate or not.
        /// </summary>
        [AliasAs("validate")]
        public bool Validate { get; set; }

        /// <summary>
        /// resetExisting.
        /// </summary>
        [AliasAs("resetExisting")]
        public bool ResetExisting { get; set; }
    }
}
