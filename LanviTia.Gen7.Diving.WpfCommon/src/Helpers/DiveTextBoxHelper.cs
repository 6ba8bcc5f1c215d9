/*
 * Provides an attached IsEnabled property that, when set true on an element, makes Enter move
 * focus to the next control, makes a TextBox select all its text on focus, and makes the numeric
 * keypad's +, -, * and / keys type A, B, C and D at the caret. Setting it false detaches the same
 * handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

public class DiveTextBoxHelper
{
    public static bool GetIsEnabled(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsEnabledProperty);
    }

    public static readonly DependencyProperty IsEnabledProperty =
        DependencyProperty.RegisterAttached("IsEnabled", typeof(bool), typeof(DiveTextBoxHelper), new UIPropertyMetadata(false, IsEnabledChanged));

    /// <summary>
    /// Runs only when the value actually changes, so handlers are attached once on true and removed
    /// on false; elements that are not FrameworkElement are ignored.
    /// </summary>
    private static void IsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not FrameworkElement fe) return;

        if ((bool)e.NewValue)
        {
            fe.PreviewKeyDown += ue_PreviewKeyDown;
            fe.GotFocus += UeOnGotFocus;
        }
        else
        {
            fe.PreviewKeyDown -= ue_PreviewKeyDown;
            fe.GotFocus -= UeOnGotFocus;
        }
    }

    public static void SetIsEnabled(DependencyObject obj, bool value)
    {
        obj.SetValue(IsEnabledProperty, value);
    }

   

    private static void ue_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        var keyEventSource = e.OriginalSource as FrameworkElement;

        // Enter is handled for any element before the TextBox check, so focus moves even on
        // non-text controls.
        if (e.Key == Key.Enter)
        {
            e.Handled = true;
            keyEventSource!.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            return;
        }

        if (sender is not TextBox) return;

        // The letter is inserted at SelectionStart without replacing any selected text, and the
        // caret is restored after it because setting Text resets it. For example, "10" with the
        // caret at 2 becomes "10A" with the caret at 3.
        if (e.Key == Key.Add)
        {
            e.Handled = true;
            var index = ((TextBox)sender).SelectionStart;
            ((TextBox)sender).Text = ((TextBox)sender).Text.Insert(index, "A");
            ((TextBox)sender).SelectionStart = index + 1;
            return;
        }

        if (e.Key == Key.Subtract)
        {
            e.Handled = true;
            var index = ((TextBox)sender).SelectionStart;
            ((TextBox)sender).Text = ((TextBox)sender).Text.Insert(index, "B");
            ((TextBox)sender).SelectionStart = index + 1;
            return;
        }

        if (e.Key == Key.Multiply)
        {
            e.Handled = true;
            var index = ((TextBox)sender).SelectionStart;
            ((TextBox)sender).Text = ((TextBox)sender).Text.Insert(index, "C");
            ((TextBox)sender).SelectionStart = index + 1;
            return;
        }

        // Any other key passes through unhandled.
        if (e.Key != Key.Divide) return;
        {
            e.Handled = true;
            var index = ((TextBox)sender).SelectionStart;
            ((TextBox)sender).Text = ((TextBox)sender).Text.Insert(index, "D");
            ((TextBox)sender).SelectionStart = index + 1;
        }
    }

    private static void UeOnGotFocus(object sender, RoutedEventArgs routedEventArgs)
    {
        // SelectAll is queued on the dispatcher rather than called directly, so it runs after the
        // current focus event finishes.
        if (sender is TextBox textBox) textBox.Dispatcher.BeginInvoke((Action)textBox.SelectAll);
    }
}
