using ControlzEx;
using System.Windows;
using System.Windows.Controls;

namespace LanviTia.Gen7.Swimming.WpfCommon.Views
{
    /// <summary>
    /// Interaction logic for CustomInputView.xaml
    /// </summary>
    public partial class CustomInputView : UserControl
    {
        /// <summary>
        /// Focus is deferred to Loaded because InputBox cannot take keyboard focus before the view
        /// is in the visual tree.
        /// </summary>
        public CustomInputView()
        {
            this.InitializeComponent();

            // re-focus control to enable 'Escape' keyboard event.
            this.Loaded += (o, e) =>
            {
                KeyboardNavigationEx.Focus(InputBox);
            };
        }
    }
}
