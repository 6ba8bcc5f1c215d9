namespace LanviTia.WpfHelpers.Services.Dialogs
{
    using LanviTia.WpfHelpers.BaseClasses;

    /// <summary>
    /// Asks for a line of text, or for a user name and password.
    /// </summary>
    internal sealed class InputDialogViewModel : ConfirmationViewModelBase
    {
        private string _input;
        private string _password;
        private bool _showPassword;
        private string _username;

        public InputDialogViewModel(string title, string message, bool isPassword, bool showUsername, bool enablePasswordPreview)
        {
            Title = title;
            Message = message;
            IsPassword = isPassword;
            // The username box and the preview apply only to password dialogs, so a text dialog
            // never offers them, whatever it is passed.
            ShowUsername = isPassword && showUsername;
            EnablePasswordPreview = isPassword && enablePasswordPreview;
        }

        /// <summary>
        /// Whether the "show" box that reveals the typed password is offered.
        /// </summary>
        public bool EnablePasswordPreview { get; }

        public string Input
        {
            get => _input;
            set => SetProperty(ref _input, value);
        }

        public bool IsPassword { get; }

        public bool IsText => !IsPassword;

        public string Message { get; }

        /// <summary>
        /// Filled by the view on each change of the password box, not through a binding.
        /// </summary>
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public bool ShowPassword
        {
            get => _showPassword;
            set => SetProperty(ref _showPassword, value);
        }

        public bool ShowUsername { get; }

        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }
    }
}
