namespace LanviTia.WpfHelpers.Converters
{
    using LanviTia.CommonData.Enums;
    using LanviTia.CommonData.Helpers;

    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Shows a race time as text at the timing resolution given as the parameter (e.g. "1:05.23"
    /// for Hundredths) and reads such text back. A missing time is empty text and empty text is
    /// no time; text that is not a time gives DependencyProperty.UnsetValue.
    /// </summary>
    public class TimeSpanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is TimeSpan time)
            {
                return TimeSpanFormatter.TimeSpanToString(time, ResolutionOf(parameter));
            }

            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = (value as string)?.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            return TimeSpanFormatter.StringToTimeSpan(text, ResolutionOf(parameter), out var time)
                ? time
                : DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// The parameter is a TimingResolution or its name; anything else means no resolution.
        /// </summary>
        private static TimingResolution? ResolutionOf(object parameter)
        {
            switch (parameter)
            {
                case TimingResolution resolution:
                    return resolution;
                case string name when Enum.TryParse(name, out TimingResolution parsed):
                    return parsed;
                default:
                    return null;
            }
        }
    }
}
