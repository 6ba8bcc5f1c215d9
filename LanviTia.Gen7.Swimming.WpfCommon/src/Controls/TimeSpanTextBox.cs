/*
 * Text box that edits a nullable TimeSpan held in the bindable Value property, formatting it
 * through a TimeSpanConverter at the chosen TimingResolution. Typing and pasting are limited to
 * digits, colons and dots. The text is parsed back into Value only when focus leaves or Enter is
 * pressed, and is then rewritten in formatted form. Changes to Value or TimingResolution, and
 * applying the template, re-render the text.
 */
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.WpfHelpers.Converters;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controls;

public class TimeSpanTextBox : TextBox
{
    /// <summary>
    /// Binds two-way by default so the parsed time flows back to the bound source, and defaults to
    /// a zero TimeSpan rather than null.
    /// </summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value),
        typeof(TimeSpan?), typeof(TimeSpanTextBox), new FrameworkPropertyMetadata(new TimeSpan(),
            FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new(OnValueChanged)));

    public static readonly DependencyProperty TimingResolutionProperty = DependencyProperty.Register(
        nameof(TimingResolution), typeof(TimingResolution), typeof(TimeSpanTextBox),
        new PropertyMetadata(LanviTia.CommonData.Enums.TimingResolution.Hundredths,
            OnTimingResolutionChanged));

    /// <summary>
    /// Matches any run of characters other than digits, colons and dots; a match anywhere rejects
    /// the whole input.
    /// </summary>
    private static readonly Regex Regex = new("[^0-9:\\.]+", RegexOptions.Compiled);
    private readonly TimeSpanConverter _converter = new();

    public TimeSpanTextBox()
    {
        DataObject.AddPastingHandler(this, PastingHandler);
        MaxLength = 8;
    }

    public TimingResolution TimingResolution
    {
        get => (TimingResolution) GetValue(TimingResolutionProperty);
        set => SetValue(TimingResolutionProperty, value);
    }

    public TimeSpan? Value
    {
        get => (TimeSpan?) GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    private static bool IsTimeSpanTextAllowed(string text) => !Regex.IsMatch(text);

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        OnValueChanged(Value);
    }

    protected override void OnGotFocus(RoutedEventArgs e)
    {
        base.OnGotFocus(e);
        // Selecting everything on focus lets a newly typed time replace the old one outright.
        SelectAll();
    }

    protected override void OnLostFocus(RoutedEventArgs e)
    {
        base.OnLostFocus(e);
        UpdateTimeSpan();
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            // Commits the text before focus moves, so Value is already updated when the next
            // control gets focus.
            UpdateTimeSpan();

            TraversalRequest tRequest = new(FocusNavigationDirection.Next);

            if (Keyboard.FocusedElement is UIElement keyboardFocus)
            {
                if (keyboardFocus.MoveFocus(tRequest))
                {
                    // Enter is marked handled only when focus lands on a button that is not the
                    // default button; otherwise it continues into the base handling.
                    if (Keyboard.FocusedElement is Button { IsDefault: false })
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        base.OnPreviewKeyDown(e);
    }

    protected override void OnPreviewTextInput(TextCompositionEventArgs e) => e.Handled = !IsTimeSpanTextAllowed(e.Text);

    private static void OnTimingResolutionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        TimeSpanTextBox tb = (TimeSpanTextBox) d;
        // Re-renders the current Value so the text follows the new resolution.
        tb.OnValueChanged(tb.Value);
    }

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
        ((TimeSpanTextBox)d).OnValueChanged((TimeSpan?)e.NewValue);

    private void OnValueChanged(TimeSpan? newValue)
    {
        object? convert = _converter.Convert(newValue, null, TimingResolution, CultureInfo.InvariantCulture);

        // When the converter returns UnsetValue, the existing text is left unchanged.
        if (convert != DependencyProperty.UnsetValue)
            Text = (string)convert;
    }

    private void PastingHandler(object sender, DataObjectPastingEventArgs e)
    {
        if (e.DataObject.GetDataPresent(typeof(string)))
        {
            // A paste is cancelled when the data is not a string or the string holds any
            // disallowed character.
            if (!IsTimeSpanTextAllowed((string)e.DataObject.GetData(typeof(string))))
                e.CancelCommand();
        }
        else
        {
            e.CancelCommand();
        }
    }

    private void UpdateTimeSpan()
    {
        object? convert = _converter.ConvertBack(Text, typeof(TimeSpan?), TimingResolution,
            CultureInfo.InvariantCulture);

        // Text the converter cannot parse sets Value to null. The text is then rebuilt from Value,
        // so it always shows the formatted form rather than the raw input.
        Value = convert == DependencyProperty.UnsetValue ? null : (TimeSpan?) convert;
        Text = Value.ToTimeString(TimingResolution);
    }
}
