namespace LanviTia.WpfHelpers.Services
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using LanviTia.WpfHelpers.BaseClasses;

    /// <summary>
    /// The window a dialog view is shown in. Its title and opacity follow the view model; Escape
    /// cancels when the view model allows it; closing the window by its frame counts as Cancel,
    /// and is refused while the view model's CanClose is false.
    /// </summary>
    internal sealed class DialogWindow : Window
    {
        private static readonly TimeSpan FadeInDuration = TimeSpan.FromMilliseconds(200);

        private readonly bool _animate;
        private readonly ConfirmationViewModelBase _viewModel;
        private bool _closing;
        private bool _finished;
        private bool _shown;

        public DialogWindow(ConfirmationViewModelBase viewModel, FrameworkElement view, Window owner, bool animate)
        {
            _viewModel = viewModel;
            _animate = animate;

            DataContext = viewModel;
            Content = view;
            SetBinding(TitleProperty, new Binding(nameof(ConfirmationViewModelBase.Title)));
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;

            if (owner != null)
            {
                Owner = owner;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // A see-through dialog (an overlay message) needs a frameless window.
            if (viewModel.Opacity < 1.0)
            {
                WindowStyle = WindowStyle.None;
                AllowsTransparency = true;
                SetBinding(OpacityProperty, new Binding(nameof(ConfirmationViewModelBase.Opacity)));
            }

            PreviewKeyDown += OnPreviewKeyDown;
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Raised once when the dialog is over: after the window closed, or at once when the view
        /// model finished before the window was shown.
        /// </summary>
        public event EventHandler Finished;

        public void CloseFromViewModel()
        {
            if (_closing)
            {
                return;
            }

            _closing = true;
            if (_shown)
            {
                Close();
            }
            else
            {
                RaiseFinished();
            }
        }

        public void ShowDialogUnlessClosed()
        {
            if (_closing)
            {
                return;
            }

            _shown = true;
            ShowDialog();
        }

        public void ShowUnlessClosed()
        {
            if (_closing)
            {
                return;
            }

            _shown = true;
            Show();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            RaiseFinished();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (_closing || e.Cancel)
            {
                return;
            }

            if (!_viewModel.CanClose)
            {
                e.Cancel = true;
                return;
            }

            // Closed by the window frame: the view model hears it as Cancel.
            _closing = true;
            _viewModel.CancelCommand.Execute();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_animate && Content is UIElement content)
            {
                content.BeginAnimation(OpacityProperty, new DoubleAnimation(0.0, 1.0, FadeInDuration));
            }
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && _viewModel.CanEscape && _viewModel.CanClose)
            {
                e.Handled = true;
                _viewModel.CancelCommand.Execute();
            }
        }

        private void RaiseFinished()
        {
            if (_finished)
            {
                return;
            }

            _finished = true;
            Finished?.Invoke(this, EventArgs.Empty);
        }
    }
}
