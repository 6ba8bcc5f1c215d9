/*
 * Extends the Prism confirmation with button captions and a free tag; each caption falls back to a
 * resource string picked by MessageBoxButton until a custom text is set.
 */
namespace LanviTia.WpfHelpers
{
    using Prism.Interactivity.InteractionRequest;
    using System.Windows;
    public class ConfirmationEx : Confirmation
    {
        #region Properties

        private string _customCancelText;
        public string CancelText
        {
            // With no custom text, YesNo gives No and any other button set gives Cancel; assigning
            // null restores that fallback.
            get { return _customCancelText ?? (MessageBoxButton == MessageBoxButton.YesNo ? Properties.Resources.No : Properties.Resources.Cancel); }
            set { _customCancelText = value; }
        }

        public MessageBoxButton MessageBoxButton { get; set; }

        private string _customOkText;
        public string OkText
        {
            //if _customOkText == null return "Yes" if YesNo else "OK"
            get { return _customOkText ?? (MessageBoxButton == MessageBoxButton.YesNo ? Properties.Resources.Yes : Properties.Resources.Ok); }
            set { _customOkText = value; }
        }

        public object Tag { get; set; }
        #endregion
    }
}
