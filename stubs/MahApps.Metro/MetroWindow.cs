// Stand-in for MahApps.Metro.Controls.MetroWindow and WindowCommands (MahApps.Metro, not served): a window
// with the theme's colours that hosts window commands and flyouts beside its content.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty FlyoutsProperty =
            DependencyProperty.Register(nameof(Flyouts), typeof(FlyoutsControl), typeof(MetroWindow), new PropertyMetadata(null, OnLogicalChildChanged));

        public static readonly DependencyProperty LeftWindowCommandsProperty =
            DependencyProperty.Register(nameof(LeftWindowCommands), typeof(WindowCommands), typeof(MetroWindow), new PropertyMetadata(null, OnLogicalChildChanged));

        public static readonly DependencyProperty RightWindowCommandsProperty =
            DependencyProperty.Register(nameof(RightWindowCommands), typeof(WindowCommands), typeof(MetroWindow), new PropertyMetadata(null, OnLogicalChildChanged));

        public static readonly DependencyProperty ShowTitleBarProperty = Register(nameof(ShowTitleBar), true);
        public static readonly DependencyProperty ShowIconOnTitleBarProperty = Register(nameof(ShowIconOnTitleBar), true);
        public static readonly DependencyProperty ShowCloseButtonProperty = Register(nameof(ShowCloseButton), true);
        public static readonly DependencyProperty ShowMinButtonProperty = Register(nameof(ShowMinButton), true);
        public static readonly DependencyProperty ShowMaxRestoreButtonProperty = Register(nameof(ShowMaxRestoreButton), true);
        public static readonly DependencyProperty IsCloseButtonEnabledProperty = Register(nameof(IsCloseButtonEnabled), true);
        /// <summary>
        /// IgnoreTaskbarOnMaximize is only stored here, since no change handler is registered,
        /// while in MahApps a maximized window with it set covers the taskbar.
        /// </summary>
        public static readonly DependencyProperty IgnoreTaskbarOnMaximizeProperty = Register(nameof(IgnoreTaskbarOnMaximize), false);
        /// <summary>
        /// SaveWindowPosition is only stored in this stub, and nothing here saves or restores the
        /// window's size and place as MahApps does.
        /// </summary>
        public static readonly DependencyProperty SaveWindowPositionProperty = Register(nameof(SaveWindowPosition), false);
        public static readonly DependencyProperty WindowTransitionsEnabledProperty = Register(nameof(WindowTransitionsEnabled), true);
        public static readonly DependencyProperty ShowDialogsOverTitleBarProperty = Register(nameof(ShowDialogsOverTitleBar), true);
        public static readonly DependencyProperty IsWindowDraggableProperty = Register(nameof(IsWindowDraggable), true);
        public static readonly DependencyProperty TitleCharacterCasingProperty = Register(nameof(TitleCharacterCasing), CharacterCasing.Upper);
        public static readonly DependencyProperty TitleBarHeightProperty = Register(nameof(TitleBarHeight), 30d);
        public static readonly DependencyProperty GlowBrushProperty = Register<Brush>(nameof(GlowBrush), null);
        public static readonly DependencyProperty NonActiveGlowBrushProperty = Register<Brush>(nameof(NonActiveGlowBrush), null);
        public static readonly DependencyProperty WindowTitleBrushProperty = Register<Brush>(nameof(WindowTitleBrush), null);
        public static readonly DependencyProperty OverlayBrushProperty = Register<Brush>(nameof(OverlayBrush), null);

        static MetroWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MetroWindow), new FrameworkPropertyMetadata(typeof(MetroWindow)));
        }

        public FlyoutsControl Flyouts
        {
            get => (FlyoutsControl)GetValue(FlyoutsProperty);
            set => SetValue(FlyoutsProperty, value);
        }

        public WindowCommands LeftWindowCommands
        {
            get => (WindowCommands)GetValue(LeftWindowCommandsProperty);
            set => SetValue(LeftWindowCommandsProperty, value);
        }

        public WindowCommands RightWindowCommands
        {
            get => (WindowCommands)GetValue(RightWindowCommandsProperty);
            set => SetValue(RightWindowCommandsProperty, value);
        }

        public bool ShowTitleBar { get => (bool)GetValue(ShowTitleBarProperty); set => SetValue(ShowTitleBarProperty, value); }
        public bool ShowIconOnTitleBar { get => (bool)GetValue(ShowIconOnTitleBarProperty); set => SetValue(ShowIconOnTitleBarProperty, value); }
        public bool ShowCloseButton { get => (bool)GetValue(ShowCloseButtonProperty); set => SetValue(ShowCloseButtonProperty, value); }
        public bool ShowMinButton { get => (bool)GetValue(ShowMinButtonProperty); set => SetValue(ShowMinButtonProperty, value); }
        public bool ShowMaxRestoreButton { get => (bool)GetValue(ShowMaxRestoreButtonProperty); set => SetValue(ShowMaxRestoreButtonProperty, value); }
        public bool IsCloseButtonEnabled { get => (bool)GetValue(IsCloseButtonEnabledProperty); set => SetValue(IsCloseButtonEnabledProperty, value); }
        public bool IgnoreTaskbarOnMaximize { get => (bool)GetValue(IgnoreTaskbarOnMaximizeProperty); set => SetValue(IgnoreTaskbarOnMaximizeProperty, value); }
        public bool SaveWindowPosition { get => (bool)GetValue(SaveWindowPositionProperty); set => SetValue(SaveWindowPositionProperty, value); }
        public bool WindowTransitionsEnabled { get => (bool)GetValue(WindowTransitionsEnabledProperty); set => SetValue(WindowTransitionsEnabledProperty, value); }
        public bool ShowDialogsOverTitleBar { get => (bool)GetValue(ShowDialogsOverTitleBarProperty); set => SetValue(ShowDialogsOverTitleBarProperty, value); }
        public bool IsWindowDraggable { get => (bool)GetValue(IsWindowDraggableProperty); set => SetValue(IsWindowDraggableProperty, value); }
        public CharacterCasing TitleCharacterCasing { get => (CharacterCasing)GetValue(TitleCharacterCasingProperty); set => SetValue(TitleCharacterCasingProperty, value); }
        public double TitleBarHeight { get => (double)GetValue(TitleBarHeightProperty); set => SetValue(TitleBarHeightProperty, value); }
        public Brush GlowBrush { get => (Brush)GetValue(GlowBrushProperty); set => SetValue(GlowBrushProperty, value); }
        public Brush NonActiveGlowBrush { get => (Brush)GetValue(NonActiveGlowBrushProperty); set => SetValue(NonActiveGlowBrushProperty, value); }
        public Brush WindowTitleBrush { get => (Brush)GetValue(WindowTitleBrushProperty); set => SetValue(WindowTitleBrushProperty, value); }
        public Brush OverlayBrush { get => (Brush)GetValue(OverlayBrushProperty); set => SetValue(OverlayBrushProperty, value); }

        // Flyouts and window commands belong to the window's logical tree, so bindings and regions inside them
        // find the window's data and region manager.
        protected override IEnumerator LogicalChildren
        {
            get
            {
                var children = new List<object>();
                var baseChildren = base.LogicalChildren;
                while (baseChildren != null && baseChildren.MoveNext()) children.Add(baseChildren.Current);
                foreach (var extra in new object[] { Flyouts, LeftWindowCommands, RightWindowCommands })
                    if (extra != null) children.Add(extra);
                return children.GetEnumerator();
            }
        }

        private static void OnLogicalChildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var window = (MetroWindow)d;
            if (e.OldValue != null) window.RemoveLogicalChild(e.OldValue);
            if (e.NewValue != null) window.AddLogicalChild(e.NewValue);
        }

        private static DependencyProperty Register<T>(string name, T defaultValue) =>
            DependencyProperty.Register(name, typeof(T), typeof(MetroWindow), new PropertyMetadata(defaultValue));
    }

    /// <summary>Buttons and other items shown at the top of a MetroWindow.</summary>
    public class WindowCommands : ItemsControl
    {
        public static readonly DependencyProperty ShowSeparatorsProperty =
            DependencyProperty.Register(nameof(ShowSeparators), typeof(bool), typeof(WindowCommands), new PropertyMetadata(true));

        static WindowCommands()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WindowCommands), new FrameworkPropertyMetadata(typeof(WindowCommands)));
        }

        public bool ShowSeparators
        {
            get => (bool)GetValue(ShowSeparatorsProperty);
            set => SetValue(ShowSeparatorsProperty, value);
        }
    }
}
