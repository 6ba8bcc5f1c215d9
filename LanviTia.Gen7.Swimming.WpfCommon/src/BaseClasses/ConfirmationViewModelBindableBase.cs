/*
 * Adds SetProperty helpers to ConfirmationViewModelBase. They assign the value only when it
 * differs under the default equality comparer, raise PropertyChanged for the calling member, and
 * return whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.BaseClasses
{
    public abstract class ConfirmationViewModelBindableBase : ConfirmationViewModelBase
    {
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action onChanged,
            [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;

            storage = value;
            // onChanged runs before the notification, so listeners already see its side effects.
            onChanged?.Invoke();
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
