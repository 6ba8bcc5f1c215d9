namespace LanviTia.WpfHelpers
{
    using System.Windows;
    using System.Windows.Controls;
    using Prism.Interactivity.InteractionRequest;

    public partial class NotificationWindow : Window
    {
        #region Constructor

        public NotificationWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the notification.
        /// </summary>
        /// <value>The notification.</value>
        public INotification Notification
        {
            get
            {
                // Null when the DataContext is not an INotification; the window does not depend on
                // this property itself.
                return this.DataContext as INotification;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion

        #region Events

        #region OKButton_Click

        /// <summary>
        /// Handles the Click event of the OKButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // A notification has no result to record, so closing is the whole response and the
            // Closed handler runs the callback.
            this.Close();
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Defines the area to be the target of a popup notification.
    /// </summary>
    public enum CenteringTarget
    {
        //NO Target notification registered.
        None,

        //Target is center of the control that triggers the notification.
        AssociatedObject,

        //Target is the MainWindow of the application.
        MainWindow
    }
}
