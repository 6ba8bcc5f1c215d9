namespace LanviTia.WpfHelpers
{
    using System.Windows;
    using System.Windows.Controls;
    using Prism.Interactivity.InteractionRequest;

    public partial class ConfirmationWindow : Window
    {
        #region Constructor

        public ConfirmationWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        public IConfirmation Confirmation
        {
            get
            {
                // Returns null when the DataContext is not an IConfirmation, so the click handlers
                // below would throw.
                return DataContext as IConfirmation;
            }
            set
            {
                DataContext = value;
            }
        }

        #endregion

        #region Events

        #region AcceptButton_Click

        /// <summary>
        /// Handles the Click event of the AcceptButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void AcceptButton_Click(object sender, RoutedEventArgs e)
        {
            // Confirmed is set before Close so the Closed handler and the request callback already
            // see the answer.
            this.Confirmation.Confirmed = true;

            this.Close();
        }

        #endregion

        #region CancelButton_Click

        /// <summary>
        /// Handles the Click event of the CancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Any close by this button counts as a refusal; closing the window another way leaves
            // Confirmed unchanged.
            this.Confirmation.Confirmed = false;

            this.Close();
        }

        #endregion

        #endregion
    }
}
