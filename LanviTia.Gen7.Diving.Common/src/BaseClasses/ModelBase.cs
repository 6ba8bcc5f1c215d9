using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Prism.Mvvm;

namespace LanviTia.Gen7.Diving.Common.BaseClasses
{
    /// <summary>
    /// Base of the diving entities and view models: change notification plus Data Annotations
    /// validation kept per property (INotifyDataErrorInfo).
    /// </summary>
    public abstract class ModelBase : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        protected readonly ErrorsContainer<ValidationResult> ErrorsContainer;

        protected ModelBase()
        {
            ErrorsContainer = new ErrorsContainer<ValidationResult>(RaiseErrorsChanged);
        }

        public virtual int Id { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => ErrorsContainer.HasErrors;

        public IEnumerable GetErrors(string propertyName) => ErrorsContainer.GetErrors(propertyName);

        protected void RaiseErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            onChanged?.Invoke();
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Validates the new value against the property's Data Annotations, then stores it as
        /// SetProperty does. The value is stored even when it is invalid; the errors are kept for
        /// the view.
        /// </summary>
        protected bool ValidateAndSetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            ValidateProperty(propertyName, value);
            return SetProperty(ref storage, value, propertyName);
        }

        /// <summary>
        /// Runs the Data Annotations of one property on the given value and keeps the results.
        /// </summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            var results = new List<ValidationResult>();
            Validator.TryValidateProperty(value, new ValidationContext(this) { MemberName = propertyName }, results);
            ErrorsContainer.SetErrors(propertyName, results);
        }

        /// <summary>
        /// The value-first form used by the dialogs' view models.
        /// </summary>
        protected void ValidateProperty<T>(T value, [CallerMemberName] string propertyName = null)
        {
            ValidateProperty(propertyName, (object)value);
        }
    }
}
