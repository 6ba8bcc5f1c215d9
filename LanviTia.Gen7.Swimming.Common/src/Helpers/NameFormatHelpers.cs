using System.Linq;
using LanviTia.CommonData.Enums;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    /// <summary>
    /// An athlete's name as the session's name settings show it.
    /// </summary>
    public static class NameFormatHelpers
    {
        /// <summary>
        /// Casing first: LastNameUppercase and FullNameUppercase uppercase the last name, and only
        /// FullNameUppercase the first name too. Then the order: for "Berg"/"Anna",
        /// LastNameFirstName "Berg, Anna", FirstNameLastName "Anna Berg", FirstInitLastName
        /// "A. Berg", FirstNameLastInit "Anna B.", LastNameFirstInit "Berg, A.", FirstNameOnly
        /// "Anna"; LastNameOnly (or no format) "Berg". A blank first name leaves the last name alone
        /// (except with FirstNameOnly).
        /// </summary>
        public static string GetDisplayString(string lastName, string firstName, NameFormat nameFormat, NameCasing nameCasing)
        {
            if (nameCasing is NameCasing.LastNameUppercase or NameCasing.FullNameUppercase)
            {
                lastName = lastName?.ToUpperInvariant();
            }

            if (nameCasing == NameCasing.FullNameUppercase)
            {
                firstName = firstName?.ToUpperInvariant();
            }

            return nameFormat switch
            {
                NameFormat.FirstNameOnly => firstName,
                NameFormat.LastNameFirstName => string.IsNullOrWhiteSpace(firstName) ? lastName : $"{lastName}, {firstName}",
                NameFormat.FirstNameLastName => string.IsNullOrWhiteSpace(firstName) ? lastName : $"{firstName} {lastName}",
                NameFormat.FirstInitLastName => string.IsNullOrWhiteSpace(firstName) ? lastName : $"{firstName.FirstOrDefault()}. {lastName}",
                NameFormat.FirstNameLastInit => string.IsNullOrWhiteSpace(firstName) ? lastName : $"{firstName} {lastName?.FirstOrDefault()}.",
                NameFormat.LastNameFirstInit => string.IsNullOrWhiteSpace(firstName) ? lastName : $"{lastName}, {firstName.FirstOrDefault()}.",
                _ => lastName
            };
        }
    }
}
