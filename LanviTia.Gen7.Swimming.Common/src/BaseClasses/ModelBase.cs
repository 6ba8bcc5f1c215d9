using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using LanviTia.CommonData.Attributes;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace LanviTia.Gen7.Swimming.Common.BaseClasses
{
  /// <summary>
  /// The model base which is a modified copy of the ModelBase class in the Prism.Mvvm namespace for Prism version 10.0.0
  /// and above.
  /// </summary>
  public abstract class ModelBase : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        public virtual int Id { get; set; }
        

        [JsonIgnore]
        [IgnoreDataMember]
        public virtual bool IsValid => !((INotifyDataErrorInfo)this).HasErrors;
        
        [JsonIgnore]
        [IgnoreDataMember]
        public int PCHandlers
        {
            get
            {
                if (PropertyChanged != null)
                {
                    // Returns the number of subscribed handlers, or 0 when there are none.
                    return PropertyChanged.GetInvocationList().Length;
                }

                return 0;
            }
        }
        
        [JsonIgnore]
        [EntityExclusion]
        protected bool PropertyChangeNotificationEnabled { get; set; }
        
        protected readonly ErrorsContainer<ValidationResult> ErrorsContainer;
        protected EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;
        
        /// <summary>
        /// *EntityExclusion Doc* This Constructor is called when a default is created for the custom T4 generated
        /// ExpandoObject extended classes. PropertyChangeNotificationEnabled is on by default
        /// </summary>
        public ModelBase()
        {
            // Each time SetErrors changes a property's error list, the container calls
            // RaiseErrorsChanged with that property's name. The container must exist before any
            // validation runs.
            ErrorsContainer = new ErrorsContainer<ValidationResult>(RaiseErrorsChanged);

            PropertyChangeNotificationEnabled = true;
        }

        event EventHandler<DataErrorsChangedEventArgs>? INotifyDataErrorInfo.ErrorsChanged
        {
            // Handlers go into the protected field so that RaiseErrorsChanged can invoke them.
            add { ErrorsChanged += value; }
            remove { ErrorsChanged -= value; }
        }

        IEnumerable INotifyDataErrorInfo.GetErrors(string? propertyName)
        {
            return ErrorsContainer?.GetErrors(propertyName);
        }

        [JsonIgnore]
        [IgnoreDataMember]
        bool INotifyDataErrorInfo.HasErrors => ErrorsContainer != null && ErrorsContainer.HasErrors;

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public virtual event PropertyChangedEventHandler? PropertyChanged;
        
        /// <summary>
        /// Notifies listeners that the validation errors of a property have changed.
        /// </summary>
        /// <param name="propertyName">Name of the property whose errors changed.</param>
        protected void RaiseErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
        
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // While notifications are off, change notices are dropped, not queued. SetProperty
            // still stores the value and returns true, so listeners must re-read values after
            // notifications are turned back on.
            if(PropertyChangeNotificationEnabled)
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Checks if a property already matches a desired value.  Sets the property and
        /// notifies listeners only when necessary.
        /// </summary>
        /// <typeparam name="T">Type of the property.</typeparam>
        /// <param name="storage">Reference to a property with both getter and setter.</param>
        /// <param name="value">Desired value for the property.</param>
        /// <param name="propertyName">Name of the property used to notify listeners.  This
        /// value is optional and can be provided automatically when invoked from compilers
        /// that support CallerMemberName.</param>
        /// <returns>True if the value was changed, false if the existing value matched the
        /// desired value.</returns>

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string? propertyName = null)
        {
            // Equal values raise no notice. For reference types without an Equals override,
            // EqualityComparer<T>.Default compares references, so the same object with changed
            // contents counts as unchanged.
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            else
            {
                storage = value;
                RaisePropertyChanged(propertyName);

                
                return true;
            }
        }

        /// <summary>
        /// Checks if a property already matches a desired value.  Sets the property and
        /// notifies listeners only when necessary.
        /// </summary>
        /// <typeparam name="T">Type of the property.</typeparam>
        /// <param name="storage">Reference to a property with both getter and setter.</param>
        /// <param name="value">Desired value for the property.</param>
        /// <param name="onChanged">Action that is called after the property value has been changed.</param>
        /// <param name="propertyName">Name of the property used to notify listeners.  This
        /// value is optional and can be provided automatically when invoked from compilers
        /// that support CallerMemberName.</param>
        /// <returns>True if the value was changed, false if the existing value matched the
        /// desired value.</returns>

        protected virtual bool SetProperty<T>(ref T storage, T value, Action onChanged, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            else
            {
                storage = value;
                // onChanged runs before PropertyChanged, so listeners already see any state it
                // updates. It runs even while notifications are disabled.
                onChanged?.Invoke();
                RaisePropertyChanged(propertyName);
                return true;
            }
        }

        /// <summary>
        /// Validates current instance properties using Data Annotations.
        /// </summary>
        /// <param name="propertyName">This instance property name to validate.</param>
        protected void ValidateProperty(object? value, [CallerMemberName] string? propertyName = null)
        {
            // Errors are stored per property name, so an explicit null or empty name is rejected.
            // Called from a setter without a name, CallerMemberName supplies it.
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            var validationContext = new ValidationContext(this, null) { MemberName = propertyName };
            ValidateProperty(validationContext, value);
        }

        /// <summary>
        /// Executes validation using Data Annotations
        /// for specified value and property.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        /// <param name="validationContext">The context that describes the property to validate.</param>
        protected virtual void ValidateProperty(ValidationContext validationContext, object? value)
        {
            if (validationContext == null)
            {
                throw new ArgumentNullException(nameof(validationContext));
            }

            var results = new List<ValidationResult>();
            // Only the declared rules on this one member are checked. An empty result list clears
            // that property's earlier errors.
            Validator.TryValidateProperty(value, validationContext, results);
            // MemberName is assumed set. The string overload guarantees this, but callers building
            // their own context must set it.
            ErrorsContainer?.SetErrors(validationContext.MemberName!, results);
        }
    }
}
