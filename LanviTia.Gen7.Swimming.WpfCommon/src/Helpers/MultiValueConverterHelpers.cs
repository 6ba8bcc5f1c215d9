/*
 * Builds a result array holding one DependencyProperty.UnsetValue per target type, for example
 * three entries for three types. Multi-value converters can return it to give no value to any
 * source.
 */
using System.Windows;

namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers {
    public static class MultiValueConverterHelpers
    {
        public static object?[] ReturnValues(IReadOnlyCollection<Type> targetTypes)
        {
            var result = new object?[targetTypes.Count];

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = DependencyProperty.UnsetValue;
            }

            return result;
        }
    }
}
