using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace LanviTia.Gen7.Swimming.PaceClockW32.ValueConverters;

/// <summary>
/// IValueConverter that returns Visible when any workout has an event name.
/// </summary>
public class HasNamesConverter : IValueConverter
{
    /// <summary>
    /// Converts a value.
    /// </summary>
    /// <param name="value">The IEnumerable of Workout to convert.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="culture">The culture.</param>
    /// <returns>Visible or Collapsed.</returns>
    public object? Convert(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        // A direct cast: a non-null value of another type throws InvalidCastException, while null
        // passes through and yields Collapsed.
        var workouts = (IEnumerable<LanviTia.Gen7.Swimming.Common.Models.Workout>)value;

        // Example: workouts named "" and "Sprint" give Visible; an empty list, or only missing or
        // empty names, gives Collapsed.
        return workouts != null && workouts.Where(f => !string.IsNullOrEmpty(f.EventName)).Any()
            ? Visibility.Visible : (object)Visibility.Collapsed;
    }

    /// <summary>
    /// Converts a back.
    /// </summary>
    /// <param name="value">The value to convert back.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="culture">The culture.</param>
    /// <returns>Nothing; not supported.</returns>
    public object ConvertBack(object? value, Type targetType, object? parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
}
