/*
 * Supplies the abbreviated label EnumToString returns when short strings are requested. A
 * non-empty ResourceKey beats Value, and without either the full display label is used.
 */
using System;

namespace LanviTia.CommonData.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ShortDisplayStringAttribute : Attribute
    {
        private readonly string _value;

        public ShortDisplayStringAttribute()
        {
        }

        public ShortDisplayStringAttribute(string v)
        {
            _value = v;
        }

        public string ResourceKey { get; set; }

        public string Value { get { return _value; } }
    }
}
