/*
 * Overrides the display number of one enum member, named by its text.
 */
namespace LanviTia.WpfHelpers.Converters
{
    public class EnumDecimalDisplayEntry
    {
        public double DisplayDecimal { get; set; }
        public string EnumValue { get; set; }
        public bool ExcludeFromDisplay { get; set; }
    }
}
