/*
 * Two paper sizes with fixed numeric values; Letter is zero, so it is the enum's default.
 */
namespace LanviTia.ReportingData
{
    public enum PaperSizes
    {
        Letter = 0,
        A4 = 1
    }
}
