/*
 * Marks a field to hide from display. EnumToString maps a member whose Value is true to an empty
 * string, and the parameterless form means true.
 */
using System;

namespace LanviTia.CommonData.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DisplayExclusionAttribute : Attribute
    {
        public DisplayExclusionAttribute()
        {
            Value = true;
        }

        public DisplayExclusionAttribute(bool v)
        {
            Value = v;
        }

        public bool Value { get; private set; }
    }
}
