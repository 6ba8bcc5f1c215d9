/*
 * Holds the state for a yes/no confirmation dialog that can also show an optional checkbox
 * question and an optional extra message. The constructor puts the question into Title and turns
 * off OK-only mode, so both answers are offered. Every property uses SetProperty on its own
 * backing field, so bindings are notified only when a value really changes.
 */
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels
{
    public class YesNoWithCheckboxViewModel : ConfirmationViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Other texts stay null until the caller sets them.
        /// </summary>
        public YesNoWithCheckboxViewModel(string mainQuestion)
        {
            Title = mainQuestion;
            ShowOnlyOkButton = false;
        }

        #endregion

        #region Instance Variables

        private string? _messageText;
        private bool _optionChecked;
        private bool _optionHidden;
        private string? _optionQuestion;
        private bool _showMessageText;
        private bool _showOnlyOkButton;

        #endregion

        #region Instance Properties

        public string? MessageText
        {
            get { return _messageText; }
            set { SetProperty(ref _messageText, value); }
        }

        /// <summary>
        /// This is the checkbox state; it starts unchecked.
        /// </summary>
        public bool OptionChecked
        {
            get { return _optionChecked; }
            set { SetProperty(ref _optionChecked, value); }
        }

        /// <summary>
        /// Starts false, so the checkbox option is visible unless the caller hides it.
        /// </summary>
        public bool OptionHidden
        {
            get { return _optionHidden; }
            set { SetProperty(ref _optionHidden, value); }
        }

        public string? OptionQuestion
        {
            get { return _optionQuestion; }
            set { SetProperty(ref _optionQuestion, value); }
        }

        /// <summary>
        /// Starts false and is set separately from MessageText.
        /// </summary>
        public bool ShowMessageText
        {
            get { return _showMessageText; }
            set { SetProperty(ref _showMessageText, value); }
        }

        public bool ShowOnlyOkButton
        {
            get { return _showOnlyOkButton; }
            set { SetProperty(ref _showOnlyOkButton, value); }
        }

        #endregion
    }
}
