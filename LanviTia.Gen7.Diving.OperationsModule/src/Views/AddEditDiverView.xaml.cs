/*
 * Limits what can be typed or pasted into the diver edit form's text boxes and puts focus in the
 * athlete box once the form loads. Plain fields accept digits only, and score fields accept digits
 * and dots. The preview input handlers mark disallowed keystrokes as handled so they never reach
 * the box. The paste handlers cancel a paste whose text fails the same check, or any paste that is
 * not text at all.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ControlzEx;

namespace LanviTia.Gen7.Diving.OperationsModule.Views
{
    /// <summary>
    /// Interaction logic for AddEditDiverView.xaml
    /// </summary>
    public partial class AddEditDiverView : UserControl
    {
        public AddEditDiverView()
        {
            InitializeComponent();

            // Focus is set only on Loaded, once the athlete box is part of the live visual tree.
            this.Loaded += (o, e) => KeyboardNavigationEx.Focus(TextBoxAthlete);
        }

        /// <summary>
        /// The check covers characters only, not number format: '9.5' passes, '9,5' fails, and
        /// '1..2' also passes.
        /// </summary>
        private static bool IsScoreTextAllowed(string text)
        {
            Regex regex = new Regex("[^0-9\\.]+");

            return !regex.IsMatch(text);
        }
        private static bool IsTextAllowed(string text)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text

            return !regex.IsMatch(text);
        }

        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                var test = (string)e.DataObject.GetData(typeof(string));

                if (!IsTextAllowed(test))
                    e.CancelCommand();
            }
            else
            {
                e.CancelCommand();
            }
        }

        private void TextBoxPastingScore(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                var test = (string)e.DataObject.GetData(typeof(string));

                if (!IsScoreTextAllowed(test))
                    e.CancelCommand();
            }
            else
            {
                e.CancelCommand();
            }
        }

        private void UIElement_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Handled set to true swallows the keystroke, so typing 'a' is blocked while '7' goes
            // through.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void UIElement_OnPreviewTextInputScore(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsScoreTextAllowed(e.Text);
        }
    }
}
