// Stand-in for MahApps.Metro.Controls.HamburgerMenu and its item types (MahApps.Metro, not served): a pane
// of items and option items beside the content; picking an item raises ItemClick and runs ItemCommand.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MahApps.Metro.Controls
{
    public enum SplitViewDisplayMode
    {
        Overlay,
        Inline,
        CompactOverlay,
        CompactInline
    }

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public ItemClickEventArgs(object clickedObject) => ClickedItem = clickedObject;

        public object ClickedItem { get; }
    }

    public delegate void ItemClickRoutedEventHandler(object sender, ItemClickEventArgs args);

    [TemplatePart(Name = "PART_ButtonsListView", Type = typeof(ListBox))]
    [TemplatePart(Name = "PART_OptionsListView", Type = typeof(ListBox))]
    public class HamburgerMenu : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = Register<IEnumerable>(nameof(ItemsSource), null);
        public static readonly DependencyProperty OptionsItemsSourceProperty = Register<IEnumerable>(nameof(OptionsItemsSource), null);
        public static readonly DependencyProperty ItemTemplateProperty = Register<DataTemplate>(nameof(ItemTemplate), null);
        public static readonly DependencyProperty OptionsItemTemplateProperty = Register<DataTemplate>(nameof(OptionsItemTemplate), null);
        public static readonly DependencyProperty ItemTemplateSelectorProperty = Register<DataTemplateSelector>(nameof(ItemTemplateSelector), null);
        public static readonly DependencyProperty OptionsItemTemplateSelectorProperty = Register<DataTemplateSelector>(nameof(OptionsItemTemplateSelector), null);
        public static readonly DependencyProperty ItemContainerStyleProperty = Register<Style>(nameof(ItemContainerStyle), null);
        public static readonly DependencyProperty OptionsItemContainerStyleProperty = Register<Style>(nameof(OptionsItemContainerStyle), null);
        public static readonly DependencyProperty SelectedItemProperty = RegisterTwoWay<object>(nameof(SelectedItem), null);
        public static readonly DependencyProperty SelectedIndexProperty = RegisterTwoWay(nameof(SelectedIndex), -1);
        public static readonly DependencyProperty SelectedOptionsItemProperty = RegisterTwoWay<object>(nameof(SelectedOptionsItem), null);
        public static readonly DependencyProperty SelectedOptionsIndexProperty = RegisterTwoWay(nameof(SelectedOptionsIndex), -1);
        public static readonly DependencyProperty ItemCommandProperty = Register<ICommand>(nameof(ItemCommand), null);
        public static readonly DependencyProperty ItemCommandParameterProperty = Register<object>(nameof(ItemCommandParameter), null);
        public static readonly DependencyProperty OptionsItemCommandProperty = Register<ICommand>(nameof(OptionsItemCommand), null);
        public static readonly DependencyProperty OptionsItemCommandParameterProperty = Register<object>(nameof(OptionsItemCommandParameter), null);
        public static readonly DependencyProperty IsPaneOpenProperty = RegisterTwoWay(nameof(IsPaneOpen), false);
        public static readonly DependencyProperty DisplayModeProperty = Register(nameof(DisplayMode), SplitViewDisplayMode.CompactInline);
        public static readonly DependencyProperty OpenPaneLengthProperty = Register(nameof(OpenPaneLength), 240d);
        public static readonly DependencyProperty CompactPaneLengthProperty = Register(nameof(CompactPaneLength), 48d);
        public static readonly DependencyProperty PaneBackgroundProperty = Register<Brush>(nameof(PaneBackground), null);
        public static readonly DependencyProperty PaneForegroundProperty = Register<Brush>(nameof(PaneForeground), null);
        public static readonly DependencyProperty HamburgerWidthProperty = Register(nameof(HamburgerWidth), 48d);
        public static readonly DependencyProperty HamburgerHeightProperty = Register(nameof(HamburgerHeight), 48d);
        public static readonly DependencyProperty HamburgerVisibilityProperty = Register(nameof(HamburgerVisibility), Visibility.Visible);
        public static readonly DependencyProperty HamburgerMenuHeaderTemplateProperty = Register<DataTemplate>(nameof(HamburgerMenuHeaderTemplate), null);

        public static readonly RoutedEvent ItemClickEvent =
            EventManager.RegisterRoutedEvent(nameof(ItemClick), RoutingStrategy.Direct, typeof(ItemClickRoutedEventHandler), typeof(HamburgerMenu));

        public static readonly RoutedEvent OptionsItemClickEvent =
            EventManager.RegisterRoutedEvent(nameof(OptionsItemClick), RoutingStrategy.Direct, typeof(ItemClickRoutedEventHandler), typeof(HamburgerMenu));

        private ListBox _buttons;
        private ListBox _options;

        static HamburgerMenu()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HamburgerMenu), new FrameworkPropertyMetadata(typeof(HamburgerMenu)));
        }

        public event ItemClickRoutedEventHandler ItemClick { add => AddHandler(ItemClickEvent, value); remove => RemoveHandler(ItemClickEvent, value); }
        public event ItemClickRoutedEventHandler OptionsItemClick { add => AddHandler(OptionsItemClickEvent, value); remove => RemoveHandler(OptionsItemClickEvent, value); }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public IEnumerable OptionsItemsSource { get => (IEnumerable)GetValue(OptionsItemsSourceProperty); set => SetValue(OptionsItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate OptionsItemTemplate { get => (DataTemplate)GetValue(OptionsItemTemplateProperty); set => SetValue(OptionsItemTemplateProperty, value); }
        public DataTemplateSelector ItemTemplateSelector { get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); set => SetValue(ItemTemplateSelectorProperty, value); }
        public DataTemplateSelector OptionsItemTemplateSelector { get => (DataTemplateSelector)GetValue(OptionsItemTemplateSelectorProperty); set => SetValue(OptionsItemTemplateSelectorProperty, value); }
        public Style ItemContainerStyle { get => (Style)GetValue(ItemContainerStyleProperty); set => SetValue(ItemContainerStyleProperty, value); }
        public Style OptionsItemContainerStyle { get => (Style)GetValue(OptionsItemContainerStyleProperty); set => SetValue(OptionsItemContainerStyleProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public object SelectedOptionsItem { get => GetValue(SelectedOptionsItemProperty); set => SetValue(SelectedOptionsItemProperty, value); }
        public int SelectedOptionsIndex { get => (int)GetValue(SelectedOptionsIndexProperty); set => SetValue(SelectedOptionsIndexProperty, value); }
        public ICommand ItemCommand { get => (ICommand)GetValue(ItemCommandProperty); set => SetValue(ItemCommandProperty, value); }
        public object ItemCommandParameter { get => GetValue(ItemCommandParameterProperty); set => SetValue(ItemCommandParameterProperty, value); }
        public ICommand OptionsItemCommand { get => (ICommand)GetValue(OptionsItemCommandProperty); set => SetValue(OptionsItemCommandProperty, value); }
        public object OptionsItemCommandParameter { get => GetValue(OptionsItemCommandParameterProperty); set => SetValue(OptionsItemCommandParameterProperty, value); }
        public bool IsPaneOpen { get => (bool)GetValue(IsPaneOpenProperty); set => SetValue(IsPaneOpenProperty, value); }
        public SplitViewDisplayMode DisplayMode { get => (SplitViewDisplayMode)GetValue(DisplayModeProperty); set => SetValue(DisplayModeProperty, value); }
        public double OpenPaneLength { get => (double)GetValue(OpenPaneLengthProperty); set => SetValue(OpenPaneLengthProperty, value); }
        public double CompactPaneLength { get => (double)GetValue(CompactPaneLengthProperty); set => SetValue(CompactPaneLengthProperty, value); }
        public Brush PaneBackground { get => (Brush)GetValue(PaneBackgroundProperty); set => SetValue(PaneBackgroundProperty, value); }
        public Brush PaneForeground { get => (Brush)GetValue(PaneForegroundProperty); set => SetValue(PaneForegroundProperty, value); }
        public double HamburgerWidth { get => (double)GetValue(HamburgerWidthProperty); set => SetValue(HamburgerWidthProperty, value); }
        public double HamburgerHeight { get => (double)GetValue(HamburgerHeightProperty); set => SetValue(HamburgerHeightProperty, value); }
        public Visibility HamburgerVisibility { get => (Visibility)GetValue(HamburgerVisibilityProperty); set => SetValue(HamburgerVisibilityProperty, value); }
        public DataTemplate HamburgerMenuHeaderTemplate { get => (DataTemplate)GetValue(HamburgerMenuHeaderTemplateProperty); set => SetValue(HamburgerMenuHeaderTemplateProperty, value); }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_buttons != null) _buttons.SelectionChanged -= OnButtonsSelectionChanged;
            if (_options != null) _options.SelectionChanged -= OnOptionsSelectionChanged;
            _buttons = GetTemplateChild("PART_ButtonsListView") as ListBox;
            _options = GetTemplateChild("PART_OptionsListView") as ListBox;
            if (_buttons != null) _buttons.SelectionChanged += OnButtonsSelectionChanged;
            if (_options != null) _options.SelectionChanged += OnOptionsSelectionChanged;
        }

        private void OnButtonsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!ReferenceEquals(e.OriginalSource, sender) || e.AddedItems.Count == 0) return;
            // A header or separator item that gets selected raises ItemClick and runs the commands
            // like any other item in this stub; MahApps raises no item events for those two kinds.
            var item = e.AddedItems[0];
            if (_options != null) _options.SelectedItem = null;
            RaiseEvent(new ItemClickEventArgs(item) { RoutedEvent = ItemClickEvent, Source = this });
            Run(ItemCommand, ItemCommandParameter ?? item, item);
        }

        private void OnOptionsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!ReferenceEquals(e.OriginalSource, sender) || e.AddedItems.Count == 0) return;
            var item = e.AddedItems[0];
            if (_buttons != null) _buttons.SelectedItem = null;
            RaiseEvent(new ItemClickEventArgs(item) { RoutedEvent = OptionsItemClickEvent, Source = this });
            Run(OptionsItemCommand, OptionsItemCommandParameter ?? item, item);
        }

        // The menu's command runs, then the item's own (a HamburgerMenuItem with a Command).
        private static void Run(ICommand command, object parameter, object item)
        {
            if (command?.CanExecute(parameter) == true) command.Execute(parameter);
            if (item is HamburgerMenuItem { Command: { } own } menuItem && own.CanExecute(menuItem.CommandParameter))
                own.Execute(menuItem.CommandParameter);
        }

        private static DependencyProperty Register<T>(string name, T defaultValue) =>
            DependencyProperty.Register(name, typeof(T), typeof(HamburgerMenu), new PropertyMetadata(defaultValue));

        private static DependencyProperty RegisterTwoWay<T>(string name, T defaultValue) =>
            DependencyProperty.Register(name, typeof(T), typeof(HamburgerMenu), new FrameworkPropertyMetadata(defaultValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
    }

    public abstract class HamburgerMenuItemBase : Freezable
    {
        public static readonly DependencyProperty TagProperty =
            DependencyProperty.Register(nameof(Tag), typeof(object), typeof(HamburgerMenuItemBase), new PropertyMetadata(null));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(HamburgerMenuItemBase), new PropertyMetadata(true));

        public object Tag { get => GetValue(TagProperty); set => SetValue(TagProperty, value); }

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }

        // Items of derived types need not make their own copies.
        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public class HamburgerMenuItem : HamburgerMenuItemBase, ICommandSource
    {
        public static readonly DependencyProperty LabelProperty = Register<string>(nameof(Label), null);
        public static readonly DependencyProperty TargetPageTypeProperty = Register<Type>(nameof(TargetPageType), null);
        public static readonly DependencyProperty CommandProperty = Register<ICommand>(nameof(Command), null);
        public static readonly DependencyProperty CommandParameterProperty = Register<object>(nameof(CommandParameter), null);
        public static readonly DependencyProperty CommandTargetProperty = Register<IInputElement>(nameof(CommandTarget), null);
        public static readonly DependencyProperty IsEnabledProperty = Register(nameof(IsEnabled), true);
        public static readonly DependencyProperty ToolTipProperty = Register<object>(nameof(ToolTip), null);

        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
        public Type TargetPageType { get => (Type)GetValue(TargetPageTypeProperty); set => SetValue(TargetPageTypeProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public IInputElement CommandTarget { get => (IInputElement)GetValue(CommandTargetProperty); set => SetValue(CommandTargetProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public object ToolTip { get => GetValue(ToolTipProperty); set => SetValue(ToolTipProperty, value); }

        private static DependencyProperty Register<T>(string name, T defaultValue) =>
            DependencyProperty.Register(name, typeof(T), typeof(HamburgerMenuItem), new PropertyMetadata(defaultValue));
    }

    public class HamburgerMenuIconItem : HamburgerMenuItem
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(object), typeof(HamburgerMenuIconItem), new PropertyMetadata(null));

        public object Icon { get => GetValue(IconProperty); set => SetValue(IconProperty, value); }
    }

    public class HamburgerMenuGlyphItem : HamburgerMenuItem
    {
        public static readonly DependencyProperty GlyphProperty =
            DependencyProperty.Register(nameof(Glyph), typeof(string), typeof(HamburgerMenuGlyphItem), new PropertyMetadata(null));

        public string Glyph { get => (string)GetValue(GlyphProperty); set => SetValue(GlyphProperty, value); }
    }

    public class HamburgerMenuImageItem : HamburgerMenuItem
    {
        public static readonly DependencyProperty ThumbnailProperty =
            DependencyProperty.Register(nameof(Thumbnail), typeof(ImageSource), typeof(HamburgerMenuImageItem), new PropertyMetadata(null));

        public ImageSource Thumbnail { get => (ImageSource)GetValue(ThumbnailProperty); set => SetValue(ThumbnailProperty, value); }
    }

    public class HamburgerMenuSeparatorItem : HamburgerMenuItemBase
    {
    }

    public class HamburgerMenuHeaderItem : HamburgerMenuItemBase
    {
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(nameof(Label), typeof(string), typeof(HamburgerMenuHeaderItem), new PropertyMetadata(null));

        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
    }

    public class HamburgerMenuItemCollection : FreezableCollection<HamburgerMenuItemBase>
    {
        protected override Freezable CreateInstanceCore() => new HamburgerMenuItemCollection();
    }
}
