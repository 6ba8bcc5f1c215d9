/*
 * Value converter declared for EventTime-to-string bindings; converting back ignores its input and
 * returns a newly constructed EventTime.
 */
using System;
using System.Windows.Data;
using LanviTia.Gen7.Swimming.Common.Models;

namespace LanviTia.Gen7.Swimming.PaceClockW32.ValueConverters;

[ValueConversion(typeof(EventTime), typeof(string))]
public class TTime : IValueConverter
{
    public object Convert(object? value, System.Type targetType, object? parameter, System.Globalization.CultureInfo culture) => value == null ? System.String.Empty : "";

    public object ConvertBack(object? value, System.Type targetType, object? parameter, System.Globalization.CultureInfo culture) => new EventTime();
}
