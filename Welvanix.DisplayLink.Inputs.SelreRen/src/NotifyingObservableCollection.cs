/*
 * Extends ObservableCollection so that a property change on any contained item is raised again as
 * ItemChanged, carrying the item's current index and the property name. Each override that puts an
 * item in subscribes to its PropertyChanged, and each one that takes an item out unsubscribes, so
 * removed items stop raising ItemChanged.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    public class NotifyingObservableCollection<T> : ObservableCollection<T> where T : class, INotifyPropertyChanged
    {
        public event EventHandler<ItemChangedEventArgs> ItemChanged;

        protected override void ClearItems()
        {
            foreach (T item in Items)
                if (item != null)
                    item.PropertyChanged -= ItemPropertyChanged;
            base.ClearItems();
        }

        protected override void SetItem(int index, T item)
        {
            if (Items[index] != null)
                Items[index].PropertyChanged -= ItemPropertyChanged;
            base.SetItem(index, item);
            if (Items[index] != null)
                Items[index].PropertyChanged += ItemPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            if (Items[index] != null)
                Items[index].PropertyChanged -= ItemPropertyChanged;
            base.RemoveItem(index);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            // An item inserted twice is subscribed twice, so one change raises ItemChanged twice.
            if (item != null)
            {
                item.PropertyChanged += ItemPropertyChanged;
            }
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var toNotify = sender as T;
            // IndexOf returns the first matching position, so an item held at several indexes
            // always reports the first one, and a sender that is not found gives -1.
            OnItemChanged(IndexOf(toNotify), e.PropertyName);
        }

        private void OnItemChanged(int index, string propertyName)
        {
            if (ItemChanged != null)
            {
                ItemChanged(this, new ItemChangedEventArgs(index, propertyName));
            }
        }
    }

    public class ItemChangedEventArgs : PropertyChangedEventArgs
    {
        public ItemChangedEventArgs(int index, string propertyName) : base(propertyName)
        {
            Index = index;
        }

        public int Index { set; get; }
    }
}
