namespace LanviTia.WpfHelpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interactivity;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using Prism.Interactivity.InteractionRequest;

    /// <summary>
    /// Defines a popup window action that can be associated with an <see cref="InteractionRequestTrigger"/>
    /// </summary>
    public class CustomPopupWindowAction : TriggerAction<FrameworkElement>
    {
        #region Fields

        public static readonly DependencyProperty CenteringTargetProperty =
            DependencyProperty.Register("CenteringTarget", typeof(CenteringTarget), typeof(CustomPopupWindowAction), new PropertyMetadata(CenteringTarget.None));

        /// <summary>
        /// Dependency property identifying the <see cref="FrameworkElement"/> to be displayed as the content for the popup notification window when one is triggered.
        /// When null, the notification content will be used for the popup notification window content.
        /// </summary>
        public static readonly DependencyProperty PopupWindowContentProperty =
            DependencyProperty.Register("PopupWindowContent", typeof(FrameworkElement), typeof(CustomPopupWindowAction), new PropertyMetadata(null));

        /// <summary>
        /// Dependency property identifying whether the popup window is displayed modally.
        /// </summary>
        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.Register("IsModal", typeof(bool), typeof(CustomPopupWindowAction), new PropertyMetadata(false));

        /// <summary>
        /// Wrapper window used for creating the window chrome for the notification.
        /// </summary>
        protected Window _wrapperWindow;

        #endregion

        #region Properties

        public CenteringTarget CenteringTarget
        {
            get { return (CenteringTarget)GetValue(CenteringTargetProperty); }
            set { SetValue(CenteringTargetProperty, value); }
        }

        public bool IsModal
        {
            get { return (bool)GetValue(IsModalProperty); }
            set { SetValue(IsModalProperty, value); }
        }

        /// <summary>
        /// Gets or sets a <see cref="FrameworkElement"/> to be displayed as the content for the popup notification window when one is triggered.
        /// When null, the notification content will be used for the popup notification window content.
        /// </summary>
        public FrameworkElement PopupWindowContent
        {
            get { return (FrameworkElement)GetValue(PopupWindowContentProperty); }
            set { SetValue(PopupWindowContentProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the default window.
        /// </summary>
        /// <param name="notification">The notification.</param>
        protected Window CreateDefaultWindow(INotification notification)
        {
            Window wrapperWindow = null;

            // Any IConfirmation, not only ConfirmationEx, gets the two-button window; everything
            // else gets the single OK window.
            if (notification is IConfirmation)
            {
                wrapperWindow = new ConfirmationWindow
                {
                    Confirmation = (IConfirmation)notification
                };
            }
            else
            {
                wrapperWindow = new NotificationWindow
                {
                    Notification = notification
                };
            }

            return wrapperWindow;
        }

        /// <summary>
        /// Yields every Grid under depObj, depth-first, each parent before its descendants; null
        /// input yields nothing.
        /// </summary>
        public static IEnumerable<Grid> FindVisualChildren(DependencyObject depObj)
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child is Grid)
                        yield return (Grid)child;
                    foreach (Grid childOfChild in FindVisualChildren(child))
                        yield return childOfChild;
                }
            }
        }

        /// <summary>
        /// Gets the window popup window.
        /// </summary>
        /// <param name="notification">The notification to be set as the <see cref="FrameworkElement.DataContext"/> of the window.</param>
        /// <returns>A new <see cref="Window"/> instance.</returns>
        protected Window GetWindow(INotification notification)
        {
            // PopupWindowContent gets a plain Window with the notification as DataContext;
            // otherwise a ConfirmationWindow or NotificationWindow is chosen by type.
            Window wrapperWindow;

            // If we have a PopupWindowContent, we use that. Otherwise we need to create our own standard window.
            if (this.PopupWindowContent != null)
            {
                wrapperWindow = new Window();
                wrapperWindow.DataContext = notification;
                wrapperWindow.Title = notification.Title;
                this.PrepareContentForWindow(notification, wrapperWindow);
            }
            else
            {
                wrapperWindow = CreateDefaultWindow(notification);
            }

            // Every popup is chromeless, fixed-size and kept out of the taskbar, whichever window
            // type was built.
            wrapperWindow.WindowStyle = WindowStyle.None;
            wrapperWindow.ResizeMode = ResizeMode.NoResize;
            wrapperWindow.ShowInTaskbar = false;
            return wrapperWindow;
        }

        /// <summary>
        /// Displays a modal window with its content being the <see cref="PopupWindowContent"/> property if set or
        /// the <see cref="InteractionRequestedEventArgs.Context"/> property of the <paramref name="parameter"/> argument.
        /// </summary>
        /// <param name="parameter">The <see cref="InteractionRequestedEventArgs"/>.</param>
        protected override void Invoke(object parameter)
        {
            var args = parameter as InteractionRequestedEventArgs;
            if (args == null)
            {
                return;
            }

            // Content that still sits in an open popup cannot be shown a second time, so that
            // request is dropped and its callback never runs.
            if (this.PopupWindowContent != null && this.PopupWindowContent.Parent != null)
            {
                return;
            }

            // Only the most recent window is kept in this field; the Closed handler below uses its
            // sender, the other handlers read the field, not a local.
            _wrapperWindow = this.GetWindow(args.Context);
            _wrapperWindow.SizeToContent = SizeToContent.WidthAndHeight;
            var callback = args.Callback;

            // The dimming overlay goes into the first Grid found depth-first under the main
            // window; if there is none, a modal popup is shown without dimming.
            var mainWindowGrid = FindVisualChildren(Application.Current.MainWindow).FirstOrDefault();
            var rect = new Rectangle();
            var storyboardFadeIn = new Storyboard();
            var storyboardFadeOut = new Storyboard();

            if (IsModal && mainWindowGrid != null)
            {
                rect.Fill = new SolidColorBrush(Color.FromArgb(221, 68, 68, 68));
                // Spanning every row and column makes the overlay cover the whole grid; a grid
                // with no definitions still counts as one cell.
                rect.SetValue(Grid.RowSpanProperty, mainWindowGrid.RowDefinitions.Count == 0 ? 1 : mainWindowGrid.RowDefinitions.Count);
                rect.SetValue(Grid.ColumnSpanProperty, mainWindowGrid.ColumnDefinitions.Count == 0 ? 1 : mainWindowGrid.ColumnDefinitions.Count);
                rect.Opacity = 0;


                var t = TimeSpan.FromSeconds(0.25);
                var fadeInAnimation = new DoubleAnimation(0, 1, new Duration(t));
                // For a dimmed modal popup the dialog only opens once the fade-in ends, so the
                // dialog never shows over a half-faded background.
                fadeInAnimation.Completed += (o, e) =>
                {
                    var editbox = _wrapperWindow.FindChild<TextBox>();
                    if (editbox != null)
                    {
                        // Only a TextBox tagged "EditBox" gets focus; the focus call runs before
                        // ShowDialog.
                        if (editbox.Tag is string && (string)editbox.Tag == "EditBox")
                        {
                            editbox.Focus();
                        }
                    }

                    // Guards against opening the same window a second time if the animation
                    // completes again.
                    if (!_wrapperWindow.IsVisible && !_wrapperWindow.IsActive)
                    {
                        _wrapperWindow.ShowDialog();
                    }
                };

                Storyboard.SetTarget(fadeInAnimation, rect);
                Storyboard.SetTargetProperty(fadeInAnimation, new PropertyPath(UIElement.OpacityProperty));
                storyboardFadeIn.Children.Add(fadeInAnimation);

                t = TimeSpan.FromSeconds(0.5);
                var fadeOutAnimation = new DoubleAnimation(1, 0, new Duration(t));
                fadeOutAnimation.Completed += (o, e) =>
                {
                    // The overlay is removed only after the 0.5 s fade-out, so the main window
                    // stays dimmed until then.
                    mainWindowGrid.Children.Remove(rect);
                };

                Storyboard.SetTarget(fadeOutAnimation, rect);
                Storyboard.SetTargetProperty(fadeOutAnimation, new PropertyPath(UIElement.OpacityProperty));
                storyboardFadeOut.Children.Add(fadeOutAnimation);
            }

            EventHandler handler = null;
            handler = (sender, e) =>
            {
                // The handler unsubscribes itself so the window and the captured locals are not
                // kept alive by the event.
                ((Window)sender).Closed -= handler;

                // Clearing Content detaches PopupWindowContent, so its Parent is null again and
                // the check in Invoke lets the next request through.
                ((Window)sender).Content = null;

                if (IsModal && mainWindowGrid != null)
                {
                    storyboardFadeOut.Begin();
                }

                // The callback runs after the fade-out starts, not after it ends.
                if (callback != null)
                {
                    callback();
                }
            };

            _wrapperWindow.Closed += handler;

            // Setting Owner keeps the popup above the main window and is needed before ShowDialog
            // can treat that window as its parent.
            _wrapperWindow.Owner = Application.Current.MainWindow;

            if (this.CenteringTarget == CenteringTarget.AssociatedObject
                && this.AssociatedObject != null)
            {
                SizeChangedEventHandler sizeHandler = null;

                sizeHandler = (o, e) =>
                {
                    // Positioning runs only on the first size change, once SizeToContent has
                    // measured the window; later resizes do not move it.
                    _wrapperWindow.SizeChanged -= sizeHandler;

                    FrameworkElement associatedObject = this.AssociatedObject;
                    Point positionInMainWindow = associatedObject.PointToScreen(new Point(0, 0));
                    // Centres on the control: for a control at screen y 100 and 200 high with a 80
                    // high popup, Top = 100 + (200 - 80) / 2 = 160.
                    _wrapperWindow.Top = positionInMainWindow.Y + (associatedObject.ActualHeight - _wrapperWindow.ActualHeight) / 2;
                    _wrapperWindow.Left = positionInMainWindow.X + (associatedObject.ActualWidth - _wrapperWindow.ActualWidth) / 2;
                };

                _wrapperWindow.SizeChanged += sizeHandler;
            }
            else if (this.CenteringTarget == CenteringTarget.MainWindow)
            {
                SizeChangedEventHandler sizeHandler = null;

                sizeHandler = (o, e) =>
                {
                    _wrapperWindow.SizeChanged -= sizeHandler;

                    //USE THIS TO CENTER NOTIFICATION TO MAIN WINDOW
                    var mainWindow = Application.Current.MainWindow;
                    Point positionInMainWindow = mainWindow.PointToScreen(new Point(0, 0));
                    // Same centring against the main window's screen origin and actual size.
                    _wrapperWindow.Top = positionInMainWindow.Y + (mainWindow.ActualHeight - _wrapperWindow.ActualHeight) / 2;
                    _wrapperWindow.Left = positionInMainWindow.X + (mainWindow.ActualWidth - _wrapperWindow.ActualWidth) / 2;
                };

                _wrapperWindow.SizeChanged += sizeHandler;
            }

            // Modal with an overlay: the dialog opens from the fade-in completion; modal without
            // one: opens at once; non-modal: Show returns immediately.
            if (IsModal)
            {
                if (mainWindowGrid != null)
                {
                    mainWindowGrid.Children.Add(rect);
                    storyboardFadeIn.Begin(rect);
                }
                else
                    _wrapperWindow.ShowDialog();
            }
            else
                _wrapperWindow.Show();
        }

        /// <summary>
        /// Prepares the content for window.
        /// </summary>
        /// <param name="notification">The notification.</param>
        /// <param name="wrapperWindow">The wrapper window.</param>
        protected virtual void PrepareContentForWindow(INotification notification, Window wrapperWindow)
        {
            if (this.PopupWindowContent == null)
            {
                // We don't have any special content to display,
                // so we use the window content defined by the client.

                return;
            }

            // We display a special window content in a popup window.

            wrapperWindow.Content = this.PopupWindowContent;

            IInteractionRequestAware contentDataContext;
            var customContent = this.PopupWindowContent as IInteractionRequestAware;
            if (customContent != null)
            {
                // The custom PopupWindowContent content implements the IInteractionRequestAware interface,
                // so it should get a reference to the INotificaiton and the FinishInteraction Action.
                customContent.Notification = notification;
                // Both the content and its DataContext may get the notification and a close
                // action; when both implement the interface, both are set.
                customContent.FinishInteraction = () => wrapperWindow.Close();
            }

            contentDataContext = this.PopupWindowContent.DataContext as IInteractionRequestAware;
            if (contentDataContext != null)
            {
                // The  custom PopupWindowContent DataContext implements the IInteractionRequestAware interface,
                // so it should get a reference to the INotificaiton and the FinishInteraction Action.
                contentDataContext.Notification = notification;
                contentDataContext.FinishInteraction = () => wrapperWindow.Close();
            }
        }

        #endregion
    }
}
