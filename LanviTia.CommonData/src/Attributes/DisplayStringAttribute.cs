/*
 * Gives a field its display text, either as literal constructor text or through a ResourceKey.
 * EnumToString prefers a non-empty ResourceKey over Value.
 */
using System;

namespace LanviTia.CommonData.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DisplayStringAttribute : Attribute
    {
        private readonly string _value;

        public DisplayStringAttribute()
        {
        }

        public DisplayStringAttribute(string v)
        {
            _value = v;
        }

        public string ResourceKey { get; set; }

        public string Value => _value;
    }
}
