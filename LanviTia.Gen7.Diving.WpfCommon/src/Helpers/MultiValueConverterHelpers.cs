/*
 * Builds an array holding DependencyProperty.UnsetValue once for each target type, for a
 * multi-value converter that has no values to return; an empty collection gives an empty array.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

public static class MultiValueConverterHelpers
{
    public static object[] ReturnValues(IReadOnlyCollection<Type> targetTypes)
    {
        var result = new object[targetTypes.Count];
        for (var i = 0; i < result.Length; i++)
        {
            result[i] = DependencyProperty.UnsetValue;
        }

        return result;
    }
}
