using System;
using System.Globalization;
using System.Windows.Data;

namespace LanviTia.Gen7.Swimming.WpfCommon.ValueConverters;

/// <summary>
/// Binds a language radio button to a language setting held as a culture identifier (LCID): the
/// converter parameter names the button's culture (e.g. "en-US"). The button is checked when the
/// setting is that culture; checking it sets the setting to that culture's identifier.
/// </summary>
public class IntToCultureConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not int lcid || parameter is not string cultureName)
        {
            return false;
        }

        return new CultureInfo(cultureName).LCID == lcid;
    }

    /// <summary>
    /// Unchecking a button leaves the setting alone; the button checked in its place sets it.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is true && parameter is string cultureName)
        {
            return new CultureInfo(cultureName).LCID;
        }

        return Binding.DoNothing;
    }
}
