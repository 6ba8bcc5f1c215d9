namespace LanviTia.WpfHelpers.Data
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Shows dialogs over the application's main window: the view of a dialog view model
    /// (a ConfirmationViewModelBase), and ready-made message, question and input dialogs.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// When false, dialogs appear without their fade-in.
        /// </summary>
        bool EnableAnimations { get; set; }

        /// <summary>
        /// Shows the view of the view model and returns at once; the callback gets the view model
        /// when the dialog has closed.
        /// </summary>
        void ShowDialogFromViewModel<TViewModel>(TViewModel viewModel, Action<TViewModel> callback = null, bool isModal = true);

        /// <summary>
        /// Shows the view of the view model; the task ends with the view model when the dialog
        /// closes, or when the token cancels, which closes the dialog unconfirmed.
        /// </summary>
        Task<TViewModel> ShowDialogFromViewModelAsync<TViewModel>(TViewModel viewModel, bool isModal = true, CancellationToken cancellationToken = default);

        Task ShowErrorAsync(string message);

        /// <summary>
        /// Returns the text entered, or null when the dialog was cancelled.
        /// </summary>
        Task<string> ShowInputQuestionAsync(string title, string question);

        /// <summary>
        /// Asks for a user name and a password; both are null when the dialog was cancelled.
        /// </summary>
        Task<(string Username, string Password)> ShowLoginDialogAsync(string message, bool shouldHideUsername = false, bool enablePasswordPreview = false);

        Task ShowMessageAsync(string message);

        void ShowOkCancelQuestionWithCallback(string question, Action<bool> callback);

        /// <summary>
        /// Offers two or three answers: the first gives true, the second false, the third (and
        /// escaping the dialog) null.
        /// </summary>
        Task<bool?> ShowQuestionWithAnswersAsync(string question, string firstAnswer, string secondAnswer, string thirdAnswer = null);

        void ShowWarning(string message);

        Task<bool> ShowYesNoQuestionAsync(string question);

        void ShowYesNoQuestionWithCallback(string question, Action<bool> callback);
    }
}
