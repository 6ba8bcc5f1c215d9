// Stand-in for MahApps.Metro.Controls' input and display controls (MahApps.Metro, not served): ToggleSwitch,
// NumericUpDown, ProgressRing, TransitioningContentControl, DateTimePicker, DropDownButton, and the attached
// properties TextBoxHelper and ControlsHelper. Each does its job in plain WPF, without MahApps' looks.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MahApps.Metro.Controls
{
    [TemplatePart(Name = "PART_Switch", Type = typeof(ToggleButton))]
    public class ToggleSwitch : HeaderedContentControl, ICommandSource
    {
        public static readonly DependencyProperty IsOnProperty =
            DependencyProperty.Register(nameof(IsOn), typeof(bool), typeof(ToggleSwitch),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOnChanged));

        public static readonly DependencyProperty OnContentProperty =
            DependencyProperty.Register(nameof(OnContent), typeof(object), typeof(ToggleSwitch), new PropertyMetadata("On"));

        public static readonly DependencyProperty OffContentProperty =
            DependencyProperty.Register(nameof(OffContent), typeof(object), typeof(ToggleSwitch), new PropertyMetadata("Off"));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(ToggleSwitch), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(ToggleSwitch), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandTargetProperty =
            DependencyProperty.Register(nameof(CommandTarget), typeof(IInputElement), typeof(ToggleSwitch), new PropertyMetadata(null));

        public static readonly RoutedEvent ToggledEvent =
            EventManager.RegisterRoutedEvent(nameof(Toggled), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ToggleSwitch));

        private ToggleButton _switch;

        static ToggleSwitch()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToggleSwitch), new FrameworkPropertyMetadata(typeof(ToggleSwitch)));
        }

        public event RoutedEventHandler Toggled { add => AddHandler(ToggledEvent, value); remove => RemoveHandler(ToggledEvent, value); }

        public bool IsOn { get => (bool)GetValue(IsOnProperty); set => SetValue(IsOnProperty, value); }
        public object OnContent { get => GetValue(OnContentProperty); set => SetValue(OnContentProperty, value); }
        public object OffContent { get => GetValue(OffContentProperty); set => SetValue(OffContentProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public IInputElement CommandTarget { get => (IInputElement)GetValue(CommandTargetProperty); set => SetValue(CommandTargetProperty, value); }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_switch != null) _switch.Click -= OnSwitchClick;
            _switch = GetTemplateChild("PART_Switch") as ToggleButton;
            if (_switch != null) _switch.Click += OnSwitchClick;
        }

        // A click by the user also runs the command.
        private void OnSwitchClick(object sender, RoutedEventArgs e)
        {
            if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter);
        }

        private static void OnIsOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((ToggleSwitch)d).RaiseEvent(new RoutedEventArgs(ToggledEvent));
    }

    public enum NumericInput
    {
        None = 0,
        Numbers = 1,
        Decimal = 2,
        All = Numbers | Decimal
    }

    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_NumericUp", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_NumericDown", Type = typeof(ButtonBase))]
    public class NumericUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(double?), typeof(NumericUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty = Register(nameof(Minimum), double.MinValue);
        public static readonly DependencyProperty MaximumProperty = Register(nameof(Maximum), double.MaxValue);
        public static readonly DependencyProperty IntervalProperty = Register(nameof(Interval), 1d);
        public static readonly DependencyProperty StringFormatProperty = Register(nameof(StringFormat), string.Empty);
        public static readonly DependencyProperty HideUpDownButtonsProperty = Register(nameof(HideUpDownButtons), false);
        public static readonly DependencyProperty IsReadOnlyProperty = Register(nameof(IsReadOnly), false);
        public static readonly DependencyProperty InterceptArrowKeysProperty = Register(nameof(InterceptArrowKeys), true);
        /// <summary>
        /// NumericInputMode is only stored in this stub, and no typed character is checked against
        /// it. MahApps, by contrast, rejects input that the mode does not allow, such as a decimal
        /// separator under Numbers.
        /// </summary>
        public static readonly DependencyProperty NumericInputModeProperty = Register(nameof(NumericInputMode), NumericInput.All);
        public static readonly DependencyProperty TextAlignmentProperty = Register(nameof(TextAlignment), TextAlignment.Right);
        public static readonly DependencyProperty CultureProperty = Register<CultureInfo>(nameof(Culture), null);

        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent(nameof(ValueChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double?>), typeof(NumericUpDown));

        private TextBox _textBox;

        static NumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown), new FrameworkPropertyMetadata(typeof(NumericUpDown)));
        }

        public event RoutedPropertyChangedEventHandler<double?> ValueChanged { add => AddHandler(ValueChangedEvent, value); remove => RemoveHandler(ValueChangedEvent, value); }

        public double? Value { get => (double?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double Interval { get => (double)GetValue(IntervalProperty); set => SetValue(IntervalProperty, value); }
        public string StringFormat { get => (string)GetValue(StringFormatProperty); set => SetValue(StringFormatProperty, value); }
        public bool HideUpDownButtons { get => (bool)GetValue(HideUpDownButtonsProperty); set => SetValue(HideUpDownButtonsProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
        public bool InterceptArrowKeys { get => (bool)GetValue(InterceptArrowKeysProperty); set => SetValue(InterceptArrowKeysProperty, value); }
        public NumericInput NumericInputMode { get => (NumericInput)GetValue(NumericInputModeProperty); set => SetValue(NumericInputModeProperty, value); }
        public TextAlignment TextAlignment { get => (TextAlignment)GetValue(TextAlignmentProperty); set => SetValue(TextAlignmentProperty, value); }
        public CultureInfo Culture { get => (CultureInfo)GetValue(CultureProperty); set => SetValue(CultureProperty, value); }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_textBox != null)
            {
                _textBox.LostFocus -= OnTextBoxLostFocus;
                _textBox.PreviewKeyDown -= OnTextBoxPreviewKeyDown;
            }
            _textBox = GetTemplateChild("PART_TextBox") as TextBox;
            if (_textBox != null)
            {
                _textBox.LostFocus += OnTextBoxLostFocus;
                _textBox.PreviewKeyDown += OnTextBoxPreviewKeyDown;
            }
            if (GetTemplateChild("PART_NumericUp") is ButtonBase up) up.Click += (s, e) => Step(+1);
            if (GetTemplateChild("PART_NumericDown") is ButtonBase down) down.Click += (s, e) => Step(-1);
            ShowValue();
        }

        private void Step(int direction)
        {
            if (IsReadOnly) return;
            SetCurrentValue(ValueProperty, (Value ?? 0d) + direction * Interval);
        }

        private void OnTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter) ReadText();
            else if (InterceptArrowKeys && e.Key == Key.Up) { Step(+1); e.Handled = true; }
            else if (InterceptArrowKeys && e.Key == Key.Down) { Step(-1); e.Handled = true; }
        }

        private void OnTextBoxLostFocus(object sender, RoutedEventArgs e) => ReadText();

        // Text that is no number leaves the value as it was; empty text clears it.
        private void ReadText()
        {
            var text = _textBox?.Text?.Trim();
            if (string.IsNullOrEmpty(text)) SetCurrentValue(ValueProperty, null);
            else if (double.TryParse(text, NumberStyles.Any, Culture ?? CultureInfo.CurrentCulture, out var parsed)) SetCurrentValue(ValueProperty, parsed);
            ShowValue();
        }

        private void ShowValue()
        {
            if (_textBox == null) return;
            var culture = Culture ?? CultureInfo.CurrentCulture;
            _textBox.Text = Value is not { } value ? string.Empty
                : string.IsNullOrEmpty(StringFormat) ? value.ToString(culture)
                : StringFormat.Contains('{') ? string.Format(culture, StringFormat, value) : value.ToString(StringFormat, culture);
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            if (baseValue is not double value) return baseValue;
            var control = (NumericUpDown)d;
            return Math.Max(control.Minimum, Math.Min(control.Maximum, value));
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (NumericUpDown)d;
            control.ShowValue();
            control.RaiseEvent(new RoutedPropertyChangedEventArgs<double?>((double?)e.OldValue, (double?)e.NewValue, ValueChangedEvent));
        }

        private static DependencyProperty Register<T>(string name, T defaultValue) =>
            DependencyProperty.Register(name, typeof(T), typeof(NumericUpDown), new PropertyMetadata(defaultValue, (d, e) => ((NumericUpDown)d).CoerceValue(ValueProperty)));
    }

    /// <summary>A busy indicator shown while IsActive.</summary>
    public class ProgressRing : Control
    {
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(ProgressRing), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty IsLargeProperty =
            DependencyProperty.Register(nameof(IsLarge), typeof(bool), typeof(ProgressRing), new PropertyMetadata(true));

        static ProgressRing()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressRing), new FrameworkPropertyMetadata(typeof(ProgressRing)));
        }

        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }

        public bool IsLarge { get => (bool)GetValue(IsLargeProperty); set => SetValue(IsLargeProperty, value); }
    }

    public enum TransitionType
    {
        Default,
        Normal,
        Up,
        Down,
        Right,
        RightReplace,
        Left,
        LeftReplace,
        Custom
    }

    /// <summary>A ContentControl that MahApps animates on content change; here the content simply changes.</summary>
    public class TransitioningContentControl : ContentControl
    {
        public static readonly DependencyProperty TransitionProperty =
            DependencyProperty.Register(nameof(Transition), typeof(TransitionType), typeof(TransitioningContentControl), new PropertyMetadata(TransitionType.Default));

        public static readonly DependencyProperty RestartTransitionOnContentChangeProperty =
            DependencyProperty.Register(nameof(RestartTransitionOnContentChange), typeof(bool), typeof(TransitioningContentControl), new PropertyMetadata(false));

        public static readonly DependencyProperty CustomVisualStatesNameProperty =
            DependencyProperty.Register(nameof(CustomVisualStatesName), typeof(string), typeof(TransitioningContentControl), new PropertyMetadata("CustomTransition"));

        public event RoutedEventHandler TransitionCompleted;

        public TransitionType Transition { get => (TransitionType)GetValue(TransitionProperty); set => SetValue(TransitionProperty, value); }
        public bool RestartTransitionOnContentChange { get => (bool)GetValue(RestartTransitionOnContentChangeProperty); set => SetValue(RestartTransitionOnContentChangeProperty, value); }
        public string CustomVisualStatesName { get => (string)GetValue(CustomVisualStatesNameProperty); set => SetValue(CustomVisualStatesNameProperty, value); }
        /// <summary>
        /// This is always false in this stub, because no animation ever runs. In MahApps it is true
        /// while a transition storyboard is playing.
        /// </summary>
        public bool IsTransitioning => false;

        /// <summary>
        /// Here this only raises TransitionCompleted. In MahApps it restarts the transition
        /// animation on the current content.
        /// </summary>
        public void ReloadTransition() => TransitionCompleted?.Invoke(this, new RoutedEventArgs());

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            // The event is raised at once with each content change. MahApps raises it only when
            // the transition storyboard has finished.
            TransitionCompleted?.Invoke(this, new RoutedEventArgs());
        }
    }

    /// <summary>A date picker whose SelectedDateTime keeps the time of day beside the picked date.</summary>
    public class DateTimePicker : DatePicker
    {
        /// <summary>
        /// The time of day in SelectedDateTime can come only from a binding or from code. This
        /// stub's picker offers date selection alone, while the MahApps DateTimePicker also has
        /// hour, minute and second selectors.
        /// </summary>
        public static readonly DependencyProperty SelectedDateTimeProperty =
            DependencyProperty.Register(nameof(SelectedDateTime), typeof(DateTime?), typeof(DateTimePicker),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedDateTimeChanged));

        /// <summary>
        /// This is only stored here, and nothing formats with it. In MahApps the culture sets how
        /// the picker shows its date and time.
        /// </summary>
        public static readonly DependencyProperty CultureProperty =
            DependencyProperty.Register(nameof(Culture), typeof(CultureInfo), typeof(DateTimePicker), new PropertyMetadata(null));

        private bool _syncing;

        public DateTimePicker()
        {
            SelectedDateChanged += (s, e) =>
            {
                if (_syncing) return;
                var time = SelectedDateTime?.TimeOfDay ?? TimeSpan.Zero;
                Sync(() => SetCurrentValue(SelectedDateTimeProperty, SelectedDate?.Date + time));
            };
        }

        public DateTime? SelectedDateTime { get => (DateTime?)GetValue(SelectedDateTimeProperty); set => SetValue(SelectedDateTimeProperty, value); }

        public CultureInfo Culture { get => (CultureInfo)GetValue(CultureProperty); set => SetValue(CultureProperty, value); }

        private static void OnSelectedDateTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (DateTimePicker)d;
            if (picker._syncing) return;
            picker.Sync(() => picker.SetCurrentValue(SelectedDateProperty, ((DateTime?)e.NewValue)?.Date));
        }

        private void Sync(Action action)
        {
            _syncing = true;
            try { action(); }
            finally { _syncing = false; }
        }
    }

    /// <summary>A button that opens a menu of its items; each item's container may bind a Command.</summary>
    [TemplatePart(Name = "PART_Button", Type = typeof(ButtonBase))]
    public class DropDownButton : ItemsControl
    {
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register(nameof(Content), typeof(object), typeof(DropDownButton), new PropertyMetadata(null));

        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(DropDownButton),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsExpandedChanged));

        /// <summary>
        /// The menu is built in code and filled from the button each time it opens. MahApps instead
        /// takes its menu from a ContextMenu part in the control template.
        /// </summary>
        private readonly ContextMenu _menu = new();

        static DropDownButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownButton), new FrameworkPropertyMetadata(typeof(DropDownButton)));
        }

        public DropDownButton()
        {
            _menu.Closed += (s, e) => SetCurrentValue(IsExpandedProperty, false);
        }

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        public bool IsExpanded { get => (bool)GetValue(IsExpandedProperty); set => SetValue(IsExpandedProperty, value); }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Button") is ButtonBase button)
                button.Click += (s, e) => SetCurrentValue(IsExpandedProperty, !IsExpanded);
        }

        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (DropDownButton)d;
            var menu = button._menu;
            if ((bool)e.NewValue)
            {
                menu.ItemsSource = button.Items;
                menu.ItemTemplate = button.ItemTemplate;
                menu.ItemContainerStyle = button.ItemContainerStyle;
                menu.DisplayMemberPath = button.DisplayMemberPath;
                menu.DataContext = button.DataContext;
                menu.PlacementTarget = button;
                menu.Placement = PlacementMode.Bottom;
                menu.IsOpen = true;
            }
            else
            {
                menu.IsOpen = false;
            }
        }
    }

    public static class TextBoxHelper
    {
        /// <summary>
        /// These four are registered with defaults and no change handler, so setting them has no
        /// effect in this stub. MahApps' text box styles use them to show a watermark, a floating
        /// watermark, a clear button and a waiting indicator.
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty = Attached<string>("Watermark", null);
        public static readonly DependencyProperty UseFloatingWatermarkProperty = Attached("UseFloatingWatermark", false);
        public static readonly DependencyProperty ClearTextButtonProperty = Attached("ClearTextButton", false);
        public static readonly DependencyProperty IsWaitingForDataProperty = Attached("IsWaitingForData", false);

        /// <summary>Selects the whole text of a TextBox when it gets keyboard focus.</summary>
        public static readonly DependencyProperty SelectAllOnFocusProperty =
            DependencyProperty.RegisterAttached("SelectAllOnFocus", typeof(bool), typeof(TextBoxHelper), new PropertyMetadata(false, OnSelectAllOnFocusChanged));

        public static string GetWatermark(DependencyObject obj) => (string)obj.GetValue(WatermarkProperty);
        public static void SetWatermark(DependencyObject obj, string value) => obj.SetValue(WatermarkProperty, value);
        public static bool GetUseFloatingWatermark(DependencyObject obj) => (bool)obj.GetValue(UseFloatingWatermarkProperty);
        public static void SetUseFloatingWatermark(DependencyObject obj, bool value) => obj.SetValue(UseFloatingWatermarkProperty, value);
        public static bool GetClearTextButton(DependencyObject obj) => (bool)obj.GetValue(ClearTextButtonProperty);
        public static void SetClearTextButton(DependencyObject obj, bool value) => obj.SetValue(ClearTextButtonProperty, value);
        public static bool GetIsWaitingForData(DependencyObject obj) => (bool)obj.GetValue(IsWaitingForDataProperty);
        public static void SetIsWaitingForData(DependencyObject obj, bool value) => obj.SetValue(IsWaitingForDataProperty, value);
        public static bool GetSelectAllOnFocus(DependencyObject obj) => (bool)obj.GetValue(SelectAllOnFocusProperty);
        public static void SetSelectAllOnFocus(DependencyObject obj, bool value) => obj.SetValue(SelectAllOnFocusProperty, value);

        private static void OnSelectAllOnFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not TextBox textBox) return;
            textBox.GotKeyboardFocus -= SelectAll;
            // Only keyboard focus is hooked here. A mouse click that focuses the box can therefore
            // place the caret right after the selection is made. MahApps also handles the mouse
            // press, so a click still leaves the whole text selected.
            if ((bool)e.NewValue) textBox.GotKeyboardFocus += SelectAll;
        }

        private static void SelectAll(object sender, KeyboardFocusChangedEventArgs e) => ((TextBox)sender).SelectAll();

        private static DependencyProperty Attached<T>(string name, T defaultValue) =>
            DependencyProperty.RegisterAttached(name, typeof(T), typeof(TextBoxHelper), new PropertyMetadata(defaultValue));
    }

    public static class ControlsHelper
    {
        /// <summary>
        /// Both properties are only stored in this stub. MahApps' control styles read them to set
        /// the casing of a control's content and to round its corners.
        /// </summary>
        public static readonly DependencyProperty ContentCharacterCasingProperty =
            DependencyProperty.RegisterAttached("ContentCharacterCasing", typeof(CharacterCasing), typeof(ControlsHelper), new PropertyMetadata(CharacterCasing.Normal));

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(ControlsHelper), new PropertyMetadata(new CornerRadius()));

        public static CharacterCasing GetContentCharacterCasing(DependencyObject obj) => (CharacterCasing)obj.GetValue(ContentCharacterCasingProperty);
        public static void SetContentCharacterCasing(DependencyObject obj, CharacterCasing value) => obj.SetValue(ContentCharacterCasingProperty, value);
        public static CornerRadius GetCornerRadius(DependencyObject obj) => (CornerRadius)obj.GetValue(CornerRadiusProperty);
        public static void SetCornerRadius(DependencyObject obj, CornerRadius value) => obj.SetValue(CornerRadiusProperty, value);
    }
}
