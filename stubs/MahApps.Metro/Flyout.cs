// Stand-in for MahApps.Metro.Controls.Flyout and FlyoutsControl (MahApps.Metro, not served): panels that
// slide over a window's edge while IsOpen, with a header and a close button.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MahApps.Metro.Controls
{
    public enum Position
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum FlyoutTheme
    {
        Adapt,
        Inverse,
        Dark,
        Light,
        Accent
    }

    [TemplatePart(Name = "PART_BackButton", Type = typeof(ButtonBase))]
    public class Flyout : HeaderedContentControl
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(Flyout),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.Register(nameof(Position), typeof(Position), typeof(Flyout), new PropertyMetadata(Position.Left));

        public static readonly DependencyProperty ThemeProperty =
            DependencyProperty.Register(nameof(Theme), typeof(FlyoutTheme), typeof(Flyout), new PropertyMetadata(FlyoutTheme.Adapt));

        public static readonly DependencyProperty IsModalProperty = Register(nameof(IsModal), false);
        /// <summary>
        /// Only stored here; in MahApps a flyout that is not pinned closes on an
        /// ExternalCloseButton click outside it.
        /// </summary>
        public static readonly DependencyProperty IsPinnedProperty = Register(nameof(IsPinned), true);
        public static readonly DependencyProperty AnimateOpacityProperty = Register(nameof(AnimateOpacity), false);
        public static readonly DependencyProperty AreAnimationsEnabledProperty = Register(nameof(AreAnimationsEnabled), true);
        public static readonly DependencyProperty CloseButtonIsCancelProperty = Register(nameof(CloseButtonIsCancel), false);
        /// <summary>
        /// Only stored in this stub, since no timer runs; MahApps closes an open flyout after
        /// AutoCloseInterval milliseconds when this is set.
        /// </summary>
        public static readonly DependencyProperty IsAutoCloseEnabledProperty = Register(nameof(IsAutoCloseEnabled), false);
        public static readonly DependencyProperty AutoCloseIntervalProperty = Register(nameof(AutoCloseInterval), 5000L);
        public static readonly DependencyProperty CloseButtonVisibilityProperty = Register(nameof(CloseButtonVisibility), Visibility.Visible);
        public static readonly DependencyProperty TitleVisibilityProperty = Register(nameof(TitleVisibility), Visibility.Visible);
        public static readonly DependencyProperty ExternalCloseButtonProperty = Register(nameof(ExternalCloseButton), MouseButton.Left);
        public static readonly DependencyProperty CloseCommandProperty = Register<ICommand>(nameof(CloseCommand), null);
        public static readonly DependencyProperty CloseCommandParameterProperty = Register<object>(nameof(CloseCommandParameter), null);

        public static readonly RoutedEvent IsOpenChangedEvent =
            EventManager.RegisterRoutedEvent(nameof(IsOpenChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Flyout));

        public static readonly RoutedEvent ClosingFinishedEvent =
            EventManager.RegisterRoutedEvent(nameof(ClosingFinished), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Flyout));

        public static readonly RoutedEvent OpeningFinishedEvent =
            EventManager.RegisterRoutedEvent(nameof(OpeningFinished), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Flyout));

        private ButtonBase _closeButton;

        static Flyout()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Flyout), new FrameworkPropertyMetadata(typeof(Flyout)));
        }

        public event RoutedEventHandler IsOpenChanged { add => AddHandler(IsOpenChangedEvent, value); remove => RemoveHandler(IsOpenChangedEvent, value); }
        public event RoutedEventHandler ClosingFinished { add => AddHandler(ClosingFinishedEvent, value); remove => RemoveHandler(ClosingFinishedEvent, value); }
        public event RoutedEventHandler OpeningFinished { add => AddHandler(OpeningFinishedEvent, value); remove => RemoveHandler(OpeningFinishedEvent, value); }

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public Position Position { get => (Position)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public FlyoutTheme Theme { get => (FlyoutTheme)GetValue(ThemeProperty); set => SetValue(ThemeProperty, value); }
        public bool IsModal { get => (bool)GetValue(IsModalProperty); set => SetValue(IsModalProperty, value); }
        public bool IsPinned { get => (bool)GetValue(IsPinnedProperty); set => SetValue(IsPinnedProperty, value); }
        public bool AnimateOpacity { get => (bool)GetValue(AnimateOpacityProperty); set => SetValue(AnimateOpacityProperty, value); }
        public bool AreAnimationsEnabled { get => (bool)GetValue(AreAnimationsEnabledProperty); set => SetValue(AreAnimationsEnabledProperty, value); }
        public bool CloseButtonIsCancel { get => (bool)GetValue(CloseButtonIsCancelProperty); set => SetValue(CloseButtonIsCancelProperty, value); }
        public bool IsAutoCloseEnabled { get => (bool)GetValue(IsAutoCloseEnabledProperty); set => SetValue(IsAutoCloseEnabledProperty, value); }
        public long AutoCloseInterval { get => (long)GetValue(AutoCloseIntervalProperty); set => SetValue(AutoCloseIntervalProperty, value); }
        public Visibility CloseButtonVisibility { get => (Visibility)GetValue(CloseButtonVisibilityProperty); set => SetValue(CloseButtonVisibilityProperty, value); }
        public Visibility TitleVisibility { get => (Visibility)GetValue(TitleVisibilityProperty); set => SetValue(TitleVisibilityProperty, value); }
        public MouseButton ExternalCloseButton { get => (MouseButton)GetValue(ExternalCloseButtonProperty); set => SetValue(ExternalCloseButtonProperty, value); }
        public ICommand CloseCommand { get => (ICommand)GetValue(CloseCommandProperty); set => SetValue(CloseCommandProperty, value); }
        public object CloseCommandParameter { get => GetValue(CloseCommandParameterProperty); set => SetValue(CloseCommandParameterProperty, value); }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_closeButton != null) _closeButton.Click -= OnCloseButtonClick;
            _closeButton = GetTemplateChild("PART_BackButton") as ButtonBase;
            if (_closeButton != null) _closeButton.Click += OnCloseButtonClick;
        }

        /// <summary>The close command (if any) decides; without one the flyout closes.</summary>
        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            var command = CloseCommand;
            if (command == null)
                SetCurrentValue(IsOpenProperty, false);
            else if (command.CanExecute(CloseCommandParameter))
                command.Execute(CloseCommandParameter);
        }

        /// <summary>
        /// Both events fire at once, inside the property change and with no animation; MahApps
        /// raises OpeningFinished or ClosingFinished only when its show or hide animation has run.
        /// </summary>
        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var flyout = (Flyout)d;
            flyout.RaiseEvent(new RoutedEventArgs(IsOpenChangedEvent));
            flyout.RaiseEvent(new RoutedEventArgs((bool)e.NewValue ? OpeningFinishedEvent : ClosingFinishedEvent));
        }

        private static DependencyProperty Register<T>(string name, T defaultValue) =>
            DependencyProperty.Register(name, typeof(T), typeof(Flyout), new PropertyMetadata(defaultValue));
    }

    /// <summary>The flyouts of a window, laid over one another.</summary>
    public class FlyoutsControl : ItemsControl
    {
        static FlyoutsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FlyoutsControl), new FrameworkPropertyMetadata(typeof(FlyoutsControl)));
        }

        protected override bool IsItemItsOwnContainerOverride(object item) => item is Flyout;

        protected override DependencyObject GetContainerForItemOverride() => new Flyout();
    }
}
