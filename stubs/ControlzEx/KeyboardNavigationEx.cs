// Stand-in for ControlzEx.KeyboardNavigationEx (ControlzEx, not served): moves keyboard focus to an element.
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:controlzex", "ControlzEx")]
[assembly: XmlnsDefinition("urn:controlzex", "ControlzEx.Theming")]

namespace ControlzEx
{
    public sealed class KeyboardNavigationEx
    {
        public static KeyboardNavigationEx Instance { get; } = new();

        /// <summary>Gives the element logical and keyboard focus (when it can take it).</summary>
        public static void Focus(UIElement element)
        {
            if (element == null || !element.Focusable) return;
            element.Focus();
            Keyboard.Focus(element);
        }
    }
}
