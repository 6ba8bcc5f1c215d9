/*
 * Shows notification popups at the bottom center of the screen, running each one on the UI thread
 * through the injected executor.
 */
using LanviTia.Gen7.Diving.WpfCommon.Interfaces;
using LanviTia.WpfHelpers.Data;
using Notification.Wpf;
using Notification.Wpf.Constants;
using Notification.Wpf.Controls;

namespace LanviTia.Gen7.Diving.Services
{
    public class PopupService : IPopupService
    {
        /// <summary>
        /// Used to marshal Show onto the UI thread, because callers may be on background threads.
        /// </summary>
        private LanviTia.WpfHelpers.Data.IExecute _execute;
        private readonly NotificationManager _notificationManager = new NotificationManager();
        // Creates a notification manager.


        const double topOffset = 20;
        const double leftOffset = 380;

        public PopupService(LanviTia.WpfHelpers.Data.IExecute execute)
        {
            _execute = execute;
            // Sets a static setting, so it changes the message position for every notification
            // manager in the process.
            NotificationConstants.MessagePosition = NotificationPosition.BottomCenter;
        }


        public void ShowPopup(string title, string message)
        {
            var content = new NotificationContent();
            // The title and message are captured by the lambda and shown when the UI thread runs
            // it.
            _execute.OnUIThread(() =>
            {
                _notificationManager.Show(
                    title,
                    message
                  );
            });
        }
    }
}
