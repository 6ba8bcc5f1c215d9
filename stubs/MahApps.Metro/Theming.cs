// Stand-in for MahApps.Metro's themes (MahApps.Metro, not served): a Light and a Dark theme for each accent
// colour, each a dictionary of the MahApps.Colors.* and MahApps.Brushes.* resources the styles use.
using System.Windows;
using System.Windows.Media;
using ControlzEx.Theming;

namespace MahApps.Metro.Theming
{
    public class MahAppsLibraryThemeProvider : LibraryThemeProvider
    {
        private static readonly (string Name, Color Color)[] Accents =
        {
            ("Red", Color.FromRgb(0xE5, 0x14, 0x00)), ("Green", Color.FromRgb(0x60, 0xA9, 0x17)), ("Blue", Color.FromRgb(0x00, 0x78, 0xD7)),
            ("Purple", Color.FromRgb(0x64, 0x59, 0xDF)), ("Orange", Color.FromRgb(0xFA, 0x68, 0x00)), ("Lime", Color.FromRgb(0xA4, 0xC4, 0x00)),
            ("Emerald", Color.FromRgb(0x00, 0x8A, 0x00)), ("Teal", Color.FromRgb(0x00, 0xAB, 0xA9)), ("Cyan", Color.FromRgb(0x1B, 0xA1, 0xE2)),
            ("Cobalt", Color.FromRgb(0x00, 0x50, 0xEF)), ("Indigo", Color.FromRgb(0x6A, 0x00, 0xFF)), ("Violet", Color.FromRgb(0xAA, 0x00, 0xFF)),
            ("Pink", Color.FromRgb(0xF4, 0x72, 0xD0)), ("Magenta", Color.FromRgb(0xD8, 0x00, 0x73)), ("Crimson", Color.FromRgb(0xA2, 0x00, 0x25)),
            ("Amber", Color.FromRgb(0xF0, 0xA3, 0x0A)), ("Yellow", Color.FromRgb(0xE3, 0xC8, 0x00)), ("Brown", Color.FromRgb(0x82, 0x5A, 0x2C)),
            ("Olive", Color.FromRgb(0x6D, 0x87, 0x64)), ("Steel", Color.FromRgb(0x64, 0x76, 0x87)), ("Mauve", Color.FromRgb(0x76, 0x60, 0x8A)),
            ("Taupe", Color.FromRgb(0x87, 0x79, 0x4E)), ("Sienna", Color.FromRgb(0xA0, 0x52, 0x2D))
        };

        public override IEnumerable<Theme> GetThemes()
        {
            foreach (var baseColor in new[] { "Light", "Dark" })
                foreach (var (name, _) in Accents)
                    yield return CreateTheme(baseColor, name);
        }

        /// <summary>Makes the theme of a base colour scheme (Light or Dark) and an accent name.</summary>
        public static Theme CreateTheme(string baseColorScheme, string colorScheme)
        {
            var accent = Accents.FirstOrDefault(a => string.Equals(a.Name, colorScheme, StringComparison.OrdinalIgnoreCase));
            if (accent.Name == null) throw new ArgumentException($"No accent named '{colorScheme}'.", nameof(colorScheme));
            var dark = string.Equals(baseColorScheme, "Dark", StringComparison.OrdinalIgnoreCase);
            var baseName = dark ? "Dark" : "Light";
            var theme = new Theme($"{baseName}.{accent.Name}", $"{accent.Name} ({baseName})", baseName, accent.Name, accent.Color,
                Freeze(new SolidColorBrush(accent.Color)), false, false);
            Fill(theme.Resources, dark, accent.Color);
            return theme;
        }

        /// <summary>
        /// This stub builds a theme from a short list of MahApps.Colors and MahApps.Brushes keys,
        /// derived from the accent by alpha steps and blends; the library's own themes define many
        /// more resources each.
        /// </summary>
        internal static void Fill(ResourceDictionary resources, bool dark, Color accent)
        {
            var foreground = dark ? Colors.White : Colors.Black;
            var background = dark ? Color.FromRgb(0x25, 0x25, 0x25) : Colors.White;
            AddColor(resources, "Accent", accent);
            AddColor(resources, "Accent2", WithAlpha(accent, 0xCC));
            AddColor(resources, "Accent3", WithAlpha(accent, 0x99));
            AddColor(resources, "Accent4", WithAlpha(accent, 0x66));
            AddColor(resources, "Highlight", Blend(accent, Colors.Black, 0.25));
            AddColor(resources, "IdealForeground", Colors.White);
            AddColor(resources, "ThemeForeground", foreground);
            AddColor(resources, "ThemeBackground", background);
            for (var i = 1; i <= 10; i++)
                AddColor(resources, "Gray" + i, Blend(foreground, background, i / 11.0));
            AddBrush(resources, "Text", foreground);
            AddBrush(resources, "Control.Background", background);
            AddBrush(resources, "Control.Border", Blend(foreground, background, 0.6));
            AddBrush(resources, "Window.Background", background);
            AddBrush(resources, "WindowTitle", accent);
            AddBrush(resources, "Button.Border", Blend(foreground, background, 0.6));
            AddBrush(resources, "Flyout.Background", dark ? Color.FromRgb(0x2B, 0x2B, 0x2B) : Color.FromRgb(0xF5, 0xF5, 0xF5));
            AddBrush(resources, "Flyout.Foreground", foreground);
            AddBrush(resources, "Dialog.Background", background);
            AddBrush(resources, "Dialog.Foreground", foreground);
        }

        private static void AddColor(ResourceDictionary resources, string name, Color color)
        {
            resources["MahApps.Colors." + name] = color;
            resources["MahApps.Brushes." + name] = Freeze(new SolidColorBrush(color));
        }

        private static void AddBrush(ResourceDictionary resources, string name, Color color) =>
            resources["MahApps.Brushes." + name] = Freeze(new SolidColorBrush(color));

        private static Brush Freeze(SolidColorBrush brush)
        {
            brush.Freeze();
            return brush;
        }

        private static Color WithAlpha(Color color, byte alpha) => Color.FromArgb(alpha, color.R, color.G, color.B);

        private static Color Blend(Color from, Color to, double amount) => Color.FromRgb(
            (byte)(from.R + (to.R - from.R) * amount), (byte)(from.G + (to.G - from.G) * amount), (byte)(from.B + (to.B - from.B) * amount));
    }

    /// <summary>
    /// A theme dictionary for XAML (Styles/Themes/Light.Blue.xaml): it holds the resources of the theme named by
    /// its BaseColorScheme and ColorScheme, so ThemeManager can detect and replace it.
    /// </summary>
    public class ThemeDictionary : ResourceDictionary
    {
        private string _baseColorScheme;
        private string _colorScheme;

        public string BaseColorScheme
        {
            get => _baseColorScheme;
            set
            {
                _baseColorScheme = value;
                FillWhenNamed();
            }
        }

        public string ColorScheme
        {
            get => _colorScheme;
            set
            {
                _colorScheme = value;
                FillWhenNamed();
            }
        }

        private void FillWhenNamed()
        {
            if (_baseColorScheme == null || _colorScheme == null) return;
            var theme = ThemeManager.Current.GetTheme(_baseColorScheme, _colorScheme)
                        ?? MahAppsLibraryThemeProvider.CreateTheme(_baseColorScheme, _colorScheme);
            foreach (var key in theme.Resources.Keys)
                this[key] = theme.Resources[key];
        }
    }
}
