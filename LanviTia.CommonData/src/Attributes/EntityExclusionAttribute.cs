/*
 * Flag attribute for properties and events. Value defaults to true when no argument is given, and
 * passing false keeps the marker but clears the flag.
 */
using System;

namespace LanviTia.CommonData.Attributes
{
    [AttributeUsage(AttributeTargets.Event | AttributeTargets.Property)]
    public class EntityExclusionAttribute : Attribute
    {
        public bool Value { get; private set; }

        public EntityExclusionAttribute(bool v)
        {
            Value = v;
        }

        public EntityExclusionAttribute()
        {
            Value = true;
        }
    }
}
