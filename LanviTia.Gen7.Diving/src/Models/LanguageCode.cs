/*
 * Pairs a language code with the name shown for it.
 */
namespace LanviTia.Gen7.Diving.Models
{
    public class LanguageCode
    {
        #region Properties

        public string Code { get; set; }

        public string Name { get; set; }

        #endregion
    }
}
