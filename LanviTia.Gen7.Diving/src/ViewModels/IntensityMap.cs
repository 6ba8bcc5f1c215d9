/*
 * Pairs a display string with a byte value; the constructor sets both.
 */
namespace LanviTia.Gen7.Diving.ViewModels;

public class IntensityMap
{
    public IntensityMap(string display,
                        byte value)
    {
        Display = display;
        Value = value;
    }

    public string Display { get; set; }

    public byte Value { get; set; }
}
