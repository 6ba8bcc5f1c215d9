namespace LanviTia.WpfHelpers.Services.Dialogs
{
    using System.Windows.Controls;

    /// <summary>
    /// The view of QuestionDialogViewModel.
    /// </summary>
    public partial class QuestionDialogView : UserControl
    {
        public QuestionDialogView()
        {
            InitializeComponent();
        }
    }
}
