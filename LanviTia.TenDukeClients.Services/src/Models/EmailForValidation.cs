/*
 * Wraps one email address; Refit's AliasAs sends the Email value under the name "email".
 */
using Refit;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class EmailForValidation
    {
        public EmailForValidation(string email)
        {
            Email = email;
        }

        [AliasAs("email")] public string Email { get; }
    }
}
