/*
 * An ObservableCollection that subscribes to each member's PropertyChanged and relays it as an
 * ItemChanged event carrying the member's current index and the property name. The overridden
 * insert, replace, remove and clear steps hook or unhook that handler, so subscriptions follow
 * membership. The collection-taking constructor hooks its starting items itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace LanviTia.CommonData.BaseClasses
{
    public class NotifyingObservableCollection<T> : ObservableCollection<T> where T : class, INotifyPropertyChanged
    {
        private EventHandler<ItemChangedEventArgs> _itemChanged;

        public NotifyingObservableCollection()
        { }

        public NotifyingObservableCollection(IEnumerable<T> collection) : base(collection)
        {
            // The items passed in are hooked here so they report changes like items added later.
            foreach (var item in Items)
                item.PropertyChanged += ItemPropertyChanged;
        }

        public event EventHandler<ItemChangedEventArgs> ItemChanged
        {
            add => _itemChanged += value;
            remove => _itemChanged -= value;
        }

        protected override void ClearItems()
        {
            foreach (var item in Items)
                item.PropertyChanged -= ItemPropertyChanged;

            base.ClearItems();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.PropertyChanged += ItemPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            // Unhooked while Items[index] is still the departing item.
            Items[index].PropertyChanged -= ItemPropertyChanged;
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            // The old item is unhooked before replacement and the new one hooked after, so only
            // current members report.
            Items[index].PropertyChanged -= ItemPropertyChanged;
            base.SetItem(index, item);
            Items[index].PropertyChanged += ItemPropertyChanged;
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IndexOf gives the sender's first position, or -1 if it is no longer held. An item
            // added twice is hooked twice, so it raises ItemChanged twice, both times with its
            // first index.
            var item = sender as T;
            OnItemChanged(IndexOf(item), e.PropertyName);
        }

        private void OnItemChanged(int index, string propertyName)
        {
            _itemChanged?.Invoke(this, new ItemChangedEventArgs(index, propertyName));
        }
    }
}
