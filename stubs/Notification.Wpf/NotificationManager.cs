// Stand-in for Notification.Wpf (not served): short-lived toast windows with a title and a message, stacked
// at the screen position set in NotificationConstants, closing on a click or after their time.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Notification.Wpf.Constants;
using Notification.Wpf.Controls;

namespace Notification.Wpf
{
    public enum NotificationType
    {
        None,
        Information,
        Success,
        Warning,
        Error,
        Notification
    }

    public class NotificationContent
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public NotificationType Type { get; set; } = NotificationType.Notification;
        public Brush Background { get; set; }
        public Brush Foreground { get; set; }
    }

    public class NotificationManager
    {
        private static readonly List<Window> Open = new();
        private readonly Dispatcher _dispatcher;

        public NotificationManager(Dispatcher dispatcher = null)
        {
            _dispatcher = dispatcher ?? Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
        }

        public void Show(string title, string message, NotificationType type = NotificationType.Notification, string areaName = "",
            TimeSpan? expirationTime = null, Action onClick = null, Action onClose = null) =>
            Show(new NotificationContent { Title = title, Message = message, Type = type }, areaName, expirationTime, onClick, onClose);

        /// <summary>
        /// The areaName argument is ignored in this stub, so every toast gets its own window placed
        /// by MessagePosition. Notification.Wpf instead shows a toast with a non-empty areaName
        /// inside the NotificationArea control of that name in the application's window.
        /// </summary>
        public void Show(NotificationContent content, string areaName = "", TimeSpan? expirationTime = null, Action onClick = null, Action onClose = null)
        {
            if (!_dispatcher.CheckAccess())
            {
                _dispatcher.BeginInvoke(new Action(() => Show(content, areaName, expirationTime, onClick, onClose)));
                return;
            }

            var panel = new StackPanel { Margin = new Thickness(12) };
            if (!string.IsNullOrEmpty(content.Title))
                panel.Children.Add(new TextBlock { Text = content.Title, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(new TextBlock { Text = content.Message ?? string.Empty, TextWrapping = TextWrapping.Wrap });
            var toast = new Window
            {
                Content = new Border { Child = panel, Background = content.Background ?? BackgroundOf(content.Type), BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) },
                Foreground = content.Foreground ?? Brushes.White,
                Width = NotificationConstants.MinWidth,
                SizeToContent = SizeToContent.Height,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                ShowActivated = false,
                Topmost = true
            };

            var timer = new DispatcherTimer { Interval = expirationTime ?? NotificationConstants.DefaultExpirationTime };
            timer.Tick += (s, e) => toast.Close();
            toast.MouseLeftButtonUp += (s, e) =>
            {
                onClick?.Invoke();
                toast.Close();
            };
            toast.Closed += (s, e) =>
            {
                timer.Stop();
                Open.Remove(toast);
                Arrange();
                onClose?.Invoke();
            };

            Open.Add(toast);
            toast.Show();
            Arrange();
            timer.Start();
        }

        // The newest toast sits at the chosen position; older ones stack away from the screen edge.
        private static void Arrange()
        {
            var area = SystemParameters.WorkArea;
            var offset = 0d;
            for (var i = Open.Count - 1; i >= 0; i--)
            {
                var toast = Open[i];
                var height = toast.ActualHeight > 0 ? toast.ActualHeight : 60;
                var position = NotificationConstants.MessagePosition;
                toast.Left = position switch
                {
                    NotificationPosition.TopLeft or NotificationPosition.BottomLeft or NotificationPosition.CenterLeft => area.Left + 8,
                    NotificationPosition.TopCenter or NotificationPosition.BottomCenter or NotificationPosition.Center => area.Left + (area.Width - toast.Width) / 2,
                    _ => area.Right - toast.Width - 8
                };
                toast.Top = position switch
                {
                    NotificationPosition.TopLeft or NotificationPosition.TopCenter or NotificationPosition.TopRight => area.Top + 8 + offset,
                    NotificationPosition.CenterLeft or NotificationPosition.Center or NotificationPosition.CenterRight => area.Top + (area.Height - height) / 2 + offset,
                    _ => area.Bottom - height - 8 - offset
                };
                offset += height + 4;
            }
        }

        private static Brush BackgroundOf(NotificationType type) => type switch
        {
            NotificationType.Success => Brushes.SeaGreen,
            NotificationType.Warning => Brushes.DarkOrange,
            NotificationType.Error => Brushes.Firebrick,
            NotificationType.Information => Brushes.SteelBlue,
            _ => new SolidColorBrush(Color.FromRgb(0x44, 0x44, 0x44))
        };
    }
}

namespace Notification.Wpf.Controls
{
    public enum NotificationPosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        CenterLeft,
        Center,
        CenterRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}

namespace Notification.Wpf.Constants
{
    using Notification.Wpf.Controls;

    /// <summary>Settings shared by every notification of the process.</summary>
    public static class NotificationConstants
    {
        public static NotificationPosition MessagePosition { get; set; } = NotificationPosition.BottomRight;
        public static TimeSpan DefaultExpirationTime { get; set; } = TimeSpan.FromSeconds(5);
        public static double MinWidth { get; set; } = 350;
    }
}
