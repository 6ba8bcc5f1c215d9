// Stand-in for ControlzEx.Theming (ControlzEx, not served): themes (a base colour scheme such as Light or
// Dark with a colour scheme such as Blue) offered by the UI libraries loaded in the process, and the
// manager that detects the theme of an application's resources and swaps it for another.
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace ControlzEx.Theming
{
    public class Theme
    {
        public const string ThemeNameKey = "Theme.Name";
        public const string ThemeDisplayNameKey = "Theme.DisplayName";
        public const string ThemeBaseColorSchemeKey = "Theme.BaseColorScheme";
        public const string ThemeColorSchemeKey = "Theme.ColorScheme";
        public const string ThemePrimaryAccentColorKey = "Theme.PrimaryAccentColor";
        public const string ThemeShowcaseBrushKey = "Theme.ShowcaseBrush";

        public Theme(string name, string displayName, string baseColorScheme, string colorScheme, Color primaryAccentColor, Brush showcaseBrush, bool isRuntimeGenerated, bool isHighContrast)
        {
            Name = name;
            DisplayName = displayName;
            BaseColorScheme = baseColorScheme;
            ColorScheme = colorScheme;
            PrimaryAccentColor = primaryAccentColor;
            ShowcaseBrush = showcaseBrush;
            IsRuntimeGenerated = isRuntimeGenerated;
            IsHighContrast = isHighContrast;
            Resources = new ResourceDictionary
            {
                [ThemeNameKey] = name,
                [ThemeDisplayNameKey] = displayName,
                [ThemeBaseColorSchemeKey] = baseColorScheme,
                [ThemeColorSchemeKey] = colorScheme,
                [ThemePrimaryAccentColorKey] = primaryAccentColor,
                [ThemeShowcaseBrushKey] = showcaseBrush
            };
        }

        public string Name { get; }
        public string DisplayName { get; }
        public string BaseColorScheme { get; }
        public string ColorScheme { get; }
        public Color PrimaryAccentColor { get; }
        public Brush ShowcaseBrush { get; }
        public bool IsRuntimeGenerated { get; }
        public bool IsHighContrast { get; }

        /// <summary>The theme's resources (colours and brushes) that are merged into the resources it is applied to.</summary>
        public ResourceDictionary Resources { get; }

        public override string ToString() => DisplayName;
    }

    /// <summary>A UI library's source of themes; found through <see cref="LibraryThemeProviderAttribute"/> on its assembly.</summary>
    public abstract class LibraryThemeProvider
    {
        public abstract IEnumerable<Theme> GetThemes();
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class LibraryThemeProviderAttribute : Attribute
    {
        public LibraryThemeProviderAttribute(Type libraryThemeProviderType) => LibraryThemeProviderType = libraryThemeProviderType;

        public Type LibraryThemeProviderType { get; }
    }

    public class ThemeChangedEventArgs : EventArgs
    {
        public ThemeChangedEventArgs(object target, ResourceDictionary targetResourceDictionary, Theme oldTheme, Theme newTheme)
        {
            Target = target;
            TargetResourceDictionary = targetResourceDictionary;
            OldTheme = oldTheme;
            NewTheme = newTheme;
        }

        public object Target { get; }
        public ResourceDictionary TargetResourceDictionary { get; }
        public Theme OldTheme { get; }
        public Theme NewTheme { get; }
    }

    public class ThemeManager
    {
        private static readonly Lazy<ThemeManager> Instance = new(() => new ThemeManager());
        private readonly ObservableCollection<Theme> _themes = new();
        private readonly ReadOnlyObservableCollection<Theme> _readOnlyThemes;
        private readonly HashSet<Assembly> _scanned = new();

        private ThemeManager()
        {
            _readOnlyThemes = new ReadOnlyObservableCollection<Theme>(_themes);
        }

        public static ThemeManager Current => Instance.Value;

        public event EventHandler<ThemeChangedEventArgs> ThemeChanged;

        /// <summary>All themes of the UI libraries loaded so far.</summary>
        public ReadOnlyObservableCollection<Theme> Themes
        {
            get
            {
                LoadProviders();
                return _readOnlyThemes;
            }
        }

        public IEnumerable<string> BaseColors => Themes.Select(t => t.BaseColorScheme).Distinct().ToList();

        public IEnumerable<string> ColorSchemes => Themes.Select(t => t.ColorScheme).Distinct().ToList();

        public Theme AddTheme(Theme theme)
        {
            var existing = _themes.FirstOrDefault(t => t.Name == theme.Name);
            if (existing != null) return existing;
            _themes.Add(theme);
            return theme;
        }

        public Theme GetTheme(string name) =>
            Themes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        public Theme GetTheme(string baseColorScheme, string colorScheme) =>
            Themes.FirstOrDefault(t => string.Equals(t.BaseColorScheme, baseColorScheme, StringComparison.OrdinalIgnoreCase)
                                       && string.Equals(t.ColorScheme, colorScheme, StringComparison.OrdinalIgnoreCase));

        public Theme DetectTheme() => Application.Current == null ? null : DetectTheme(Application.Current);

        public Theme DetectTheme(Application app) => DetectTheme(app.Resources);

        public Theme DetectTheme(FrameworkElement frameworkElement) => DetectTheme(frameworkElement.Resources);

        public Theme DetectTheme(ResourceDictionary resourceDictionary)
        {
            var found = FindThemeDictionaries(resourceDictionary).LastOrDefault();
            return found.Dictionary == null ? null : GetTheme(found.Dictionary[Theme.ThemeNameKey] as string);
        }

        public Theme ChangeTheme(Application app, string themeName) => ChangeTheme(app, RequireTheme(GetTheme(themeName), themeName));

        public Theme ChangeTheme(Application app, string baseColor, string colorScheme) =>
            ChangeTheme(app, RequireTheme(GetTheme(baseColor, colorScheme), baseColor + "." + colorScheme));

        public Theme ChangeTheme(Application app, Theme newTheme) => ChangeTheme(app, app.Resources, newTheme);

        public Theme ChangeTheme(FrameworkElement frameworkElement, string themeName) =>
            ChangeTheme(frameworkElement, frameworkElement.Resources, RequireTheme(GetTheme(themeName), themeName));

        public Theme ChangeTheme(FrameworkElement frameworkElement, string baseColor, string colorScheme) =>
            ChangeTheme(frameworkElement, frameworkElement.Resources, RequireTheme(GetTheme(baseColor, colorScheme), baseColor + "." + colorScheme));

        /// <summary>Replaces the theme found in the resources (if any) by the new one.</summary>
        public Theme ChangeTheme(object target, ResourceDictionary resourceDictionary, Theme newTheme)
        {
            var oldTheme = DetectTheme(resourceDictionary);
            foreach (var (dictionary, parent) in FindThemeDictionaries(resourceDictionary).ToList())
                parent.MergedDictionaries.Remove(dictionary);
            resourceDictionary.MergedDictionaries.Add(newTheme.Resources);
            ThemeChanged?.Invoke(this, new ThemeChangedEventArgs(target, resourceDictionary, oldTheme, newTheme));
            return newTheme;
        }

        public Theme ChangeThemeBaseColor(Application app, string baseColor) =>
            ChangeTheme(app, baseColor, DetectTheme(app)?.ColorScheme ?? "Blue");

        public Theme ChangeThemeColorScheme(Application app, string colorScheme) =>
            ChangeTheme(app, DetectTheme(app)?.BaseColorScheme ?? "Light", colorScheme);

        public Theme ChangeThemeBaseColor(FrameworkElement frameworkElement, string baseColor) =>
            ChangeTheme(frameworkElement, baseColor, DetectTheme(frameworkElement)?.ColorScheme ?? "Blue");

        public Theme ChangeThemeColorScheme(FrameworkElement frameworkElement, string colorScheme) =>
            ChangeTheme(frameworkElement, DetectTheme(frameworkElement)?.BaseColorScheme ?? "Light", colorScheme);

        private static Theme RequireTheme(Theme theme, string name) =>
            theme ?? throw new ArgumentException($"No theme named '{name}' is known.", nameof(name));

        // Theme dictionaries carry the key Theme.Name; they are looked for among the merged dictionaries, depth first.
        private static IEnumerable<(ResourceDictionary Dictionary, ResourceDictionary Parent)> FindThemeDictionaries(ResourceDictionary resources)
        {
            foreach (var merged in resources.MergedDictionaries)
            {
                if (merged.Contains(Theme.ThemeNameKey))
                    yield return (merged, resources);
                else
                    foreach (var inner in FindThemeDictionaries(merged))
                        yield return inner;
            }
        }

        private void LoadProviders()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!_scanned.Add(assembly)) continue;
                foreach (var attribute in assembly.GetCustomAttributes<LibraryThemeProviderAttribute>())
                {
                    var provider = (LibraryThemeProvider)Activator.CreateInstance(attribute.LibraryThemeProviderType);
                    foreach (var theme in provider.GetThemes()) AddTheme(theme);
                }
            }
        }
    }
}
