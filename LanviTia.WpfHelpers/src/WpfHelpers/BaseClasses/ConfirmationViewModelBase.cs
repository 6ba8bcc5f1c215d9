namespace LanviTia.WpfHelpers.BaseClasses
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using LanviTia.WpfHelpers.Data.Commands;
    using LanviTia.WpfHelpers.Properties;
    using Prism.Mvvm;

    /// <summary>
    /// Base of every dialog view model shown through the dialog service: a title, OK and Cancel
    /// commands with their captions, the flags the dialog host reads (CanClose, CanEscape,
    /// Opacity), the answer (Confirmed) and Data Annotations validation. Ok and Cancel record the
    /// answer and raise FinishInteraction, which closes the dialog.
    /// </summary>
    public abstract class ConfirmationViewModelBase : BindableBase, INotifyDataErrorInfo
    {
        #region Fields

        protected readonly ErrorsContainer<ValidationResult> _errorsContainer;

        private readonly DebouncedDelegateCommand _cancelCommand;
        private bool _canClose = true;
        private bool _canEscape = true;
        private string _cancelText;
        private bool _confirmed;
        private bool _isOk = true;
        private DebouncedDelegateCommand<object> _okCommand;
        private string _okText;
        private double _opacity = 1.0;
        private string _title;

        #endregion

        #region Constructors

        protected ConfirmationViewModelBase()
        {
            _errorsContainer = new ErrorsContainer<ValidationResult>(OnErrorsChanged);
            _okCommand = new DebouncedDelegateCommand<object>(Ok, CanOk);
            _cancelCommand = new DebouncedDelegateCommand(Cancel, () => CanClose);
            _okText = Resources.Ok;
            _cancelText = Resources.Cancel;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by Ok and Cancel once Confirmed holds the answer; the dialog host closes the
        /// dialog on it.
        /// </summary>
        public event Action FinishInteraction;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        #endregion

        #region Properties

        public DebouncedDelegateCommand CancelCommand => _cancelCommand;

        public string CancelText
        {
            get => _cancelText;
            set => SetProperty(ref _cancelText, value);
        }

        /// <summary>
        /// While false the dialog cannot be closed: OK and Cancel are disabled and the window
        /// refuses to close.
        /// </summary>
        public bool CanClose
        {
            get => _canClose;
            set
            {
                if (SetProperty(ref _canClose, value))
                {
                    _okCommand?.RaiseCanExecuteChanged();
                    _cancelCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Whether the Escape key cancels the dialog.
        /// </summary>
        public bool CanEscape
        {
            get => _canEscape;
            set => SetProperty(ref _canEscape, value);
        }

        /// <summary>
        /// True when the dialog was closed through OK, false after Cancel or when it was closed
        /// any other way.
        /// </summary>
        public bool Confirmed
        {
            get => _confirmed;
            set => SetProperty(ref _confirmed, value);
        }

        public bool HasErrors => _errorsContainer.HasErrors;

        /// <summary>
        /// OK is enabled only while this is true (and the view model has no validation errors).
        /// </summary>
        public bool IsOk
        {
            get => _isOk;
            set
            {
                if (SetProperty(ref _isOk, value))
                {
                    _okCommand?.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsValid => !HasErrors;

        public DebouncedDelegateCommand<object> OkCommand
        {
            get => _okCommand;
            protected set => SetProperty(ref _okCommand, value);
        }

        /// <summary>
        /// The command parameter OK was given (e.g. "New" from a "save and add another" button);
        /// null when OK had none.
        /// </summary>
        public object Parameter { get; private set; }

        public string OkText
        {
            get => _okText;
            set => SetProperty(ref _okText, value);
        }

        /// <summary>
        /// Opacity of the dialog window; below 1 the dialog is drawn without a frame.
        /// </summary>
        public double Opacity
        {
            get => _opacity;
            set => SetProperty(ref _opacity, value);
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        #endregion

        #region Methods

        public IEnumerable GetErrors(string propertyName)
        {
            return _errorsContainer.GetErrors(propertyName);
        }

        protected virtual void Cancel()
        {
            Confirmed = false;
            FinishInteraction?.Invoke();
        }

        protected virtual bool CanOk(object obj)
        {
            return IsOk && CanClose && !HasErrors;
        }

        protected virtual void Ok(object obj = null)
        {
            Parameter = obj;
            Confirmed = true;
            FinishInteraction?.Invoke();
        }

        /// <summary>
        /// Validates the value and stores it. Returns true only when the stored value changed and
        /// the new value is valid; an invalid value is stored all the same, so the view keeps
        /// what was typed and shows the error.
        /// </summary>
        protected bool ValidateAndSetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            ValidateProperty(value, propertyName);
            var changed = SetProperty(ref storage, value, propertyName);
            return changed && !_errorsContainer.GetErrors(propertyName).Any();
        }

        /// <summary>
        /// Checks the value against the Data Annotations of the named property and replaces that
        /// property's errors with the result.
        /// </summary>
        protected void ValidateProperty(object value, [CallerMemberName] string propertyName = null)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            var results = new List<ValidationResult>();
            Validator.TryValidateProperty(value, new ValidationContext(this) { MemberName = propertyName }, results);
            _errorsContainer.SetErrors(propertyName, results);
        }

        private void OnErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            _okCommand?.RaiseCanExecuteChanged();
        }

        #endregion
    }
}
