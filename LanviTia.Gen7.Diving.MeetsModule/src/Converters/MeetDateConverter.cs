/*
 * Turns the first two bound values, a meet's start date and optional end date, into a localized
 * label for a WPF multi-binding; if the first value is not a DateTime, nothing is produced.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using LanviTia.Gen7.Diving.Common.Properties;

namespace LanviTia.Gen7.Diving.MeetsModule.Converters;

public class MeetDateConverter : IMultiValueConverter
{
  public object? Convert(object?[] values, Type targetType, object? parameter, CultureInfo? culture)
  {
    if (values[0] is DateTime && values[1] is DateTime)
    {
      // The "d" short-date format uses the current thread culture, not the culture argument.
      return $"{Resources.StartDate}: {(DateTime)values[0]!:d}\n{Resources.EndDate}: {(DateTime)values[1]!:d}";
    }

    if (values[0] is DateTime)
    {
      return $"{Resources.StartDate}: {(DateTime)values[0]!:d}";
    }

    return DependencyProperty.UnsetValue;
  }

  public object?[] ConvertBack(object? value, Type[] targetTypes, object? parameter, CultureInfo? culture) =>
    new[] {DependencyProperty.UnsetValue, DependencyProperty.UnsetValue};
}
