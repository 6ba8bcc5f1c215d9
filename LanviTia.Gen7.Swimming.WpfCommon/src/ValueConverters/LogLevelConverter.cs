using System;
using System.Globalization;
using System.Windows.Data;

namespace LanviTia.Gen7.Swimming.WpfCommon.ValueConverters;

/// <summary>
/// Binds a log level setting (an enum, such as Microsoft.Extensions.Logging.LogLevel) to the
/// selected entry of a list of level names: the level shows as its name ("Information"), and a
/// chosen name is read back as that level. A name that is no level leaves the setting alone.
/// </summary>
public class LogLevelConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value?.ToString();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var levelType = Nullable.GetUnderlyingType(targetType) ?? targetType;
        if (value is string name && levelType.IsEnum && Enum.TryParse(levelType, name, true, out var level))
        {
            return level;
        }

        return Binding.DoNothing;
    }
}
