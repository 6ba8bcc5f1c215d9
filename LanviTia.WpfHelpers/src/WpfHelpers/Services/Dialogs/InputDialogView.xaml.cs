namespace LanviTia.WpfHelpers.Services.Dialogs
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// The view of InputDialogViewModel. A PasswordBox cannot be bound, so its text is handed to
    /// the view model here; the first visible box takes the focus.
    /// </summary>
    public partial class InputDialogView : UserControl
    {
        public InputDialogView()
        {
            InitializeComponent();
            Loaded += (sender, args) =>
            {
                if (UsernameBox.IsVisible)
                {
                    UsernameBox.Focus();
                }
                else if (InputBox.IsVisible)
                {
                    InputBox.Focus();
                }
                else
                {
                    PasswordInput.Focus();
                }
            };
        }

        private void PasswordInput_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is InputDialogViewModel viewModel)
            {
                viewModel.Password = PasswordInput.Password;
            }
        }
    }
}
