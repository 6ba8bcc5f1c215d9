/*
 * Property-change arguments that also carry the Index of the collection item whose property
 * changed.
 */
using System.ComponentModel;

namespace LanviTia.CommonData.BaseClasses
{
    public class ItemChangedEventArgs : PropertyChangedEventArgs
    {
        public ItemChangedEventArgs(int index, string propertyName) : base(propertyName)
        {
            Index = index;
        }

        public int Index { get; set; }
    }
}
