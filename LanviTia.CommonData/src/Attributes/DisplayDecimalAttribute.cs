/*
 * Field attribute carrying a double Value, set by the constructor or an initializer, and a double
 * ResourceKey; the parameterless constructor leaves both at zero.
 */
using System;

namespace LanviTia.CommonData.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DisplayDecimalAttribute : Attribute
    {
        public DisplayDecimalAttribute()
        {
        }

        public DisplayDecimalAttribute(double v)
        {
            Value = v;
        }

        public double ResourceKey { get; set; }

        public double Value { get; set; }
    }
}
