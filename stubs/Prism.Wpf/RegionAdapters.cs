// Stand-in for the region adapters and region behaviours of Prism.Regions (Prism.Wpf, not served): they tie a
// region to its host control (ContentControl, Selector, ItemsControl) and keep views in step with it
// (views registered for the region, IActiveAware, IRegionMemberLifetime).
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Prism.Ioc;

namespace Prism.Regions
{
    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }

    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
            RegionBehaviorFactory = regionBehaviorFactory;
        }

        protected IRegionBehaviorFactory RegionBehaviorFactory { get; set; }

        public IRegion Initialize(T regionTarget, string regionName)
        {
            if (regionName == null) throw new ArgumentNullException(nameof(regionName));
            var region = CreateRegion();
            region.Name = regionName;
            // Before adapting, Prism stores the new region on the host control through the
            // RegionManager's ObservableRegion attached property; this stub skips that step.
            Adapt(region, regionTarget);
            AttachBehaviors(region, regionTarget);
            AttachDefaultBehaviors(region, regionTarget);
            return region;
        }

        IRegion IRegionAdapter.Initialize(object regionTarget, string regionName) =>
            Initialize(regionTarget as T ?? throw new InvalidOperationException($"{GetType().Name} adapts {typeof(T).Name}, not {regionTarget?.GetType().Name}."), regionName);

        protected virtual void AttachDefaultBehaviors(IRegion region, T regionTarget)
        {
            if (RegionBehaviorFactory == null) return;
            foreach (var key in RegionBehaviorFactory)
            {
                // Before adding a behaviour, Prism also gives it the host control if it implements
                // IHostAwareRegionBehavior. Here the behaviour gets only the region.
                if (!region.Behaviors.ContainsKey(key))
                    region.Behaviors.Add(key, RegionBehaviorFactory.CreateFromKey(key));
            }
        }

        protected virtual void AttachBehaviors(IRegion region, T regionTarget) { }

        protected abstract void Adapt(IRegion region, T regionTarget);

        protected abstract IRegion CreateRegion();
    }

    /// <summary>Shows the region's active view as the content of a ContentControl.</summary>
    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        public ContentControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory) { }

        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            if (regionTarget.Content != null || BindingOperations.GetBinding(regionTarget, ContentControl.ContentProperty) != null)
                throw new InvalidOperationException("The ContentControl of a region must have no Content of its own.");
            region.ActiveViews.CollectionChanged += (s, e) => regionTarget.Content = region.ActiveViews.FirstOrDefault();
            region.Views.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any())
                    region.Activate(e.NewItems[0]);
            };
        }

        protected override IRegion CreateRegion() => new SingleActiveRegion();
    }

    /// <summary>Shows all the region's views as the items of an ItemsControl.</summary>
    public class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        public ItemsControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory) { }

        protected override void Adapt(IRegion region, ItemsControl regionTarget)
        {
            // Child items already in the ItemsControl make this stub throw. Prism instead moves
            // them into the region and clears the control before it binds ItemsSource.
            if (regionTarget.Items.Count > 0 || regionTarget.ItemsSource != null || BindingOperations.GetBinding(regionTarget, ItemsControl.ItemsSourceProperty) != null)
                throw new InvalidOperationException("The ItemsControl of a region must have no items of its own.");
            regionTarget.ItemsSource = region.Views;
        }

        protected override IRegion CreateRegion() => new AllActiveRegion();
    }

    /// <summary>Shows the region's views as the items of a Selector (a TabControl); the selected item is the active view.</summary>
    public class SelectorRegionAdapter : RegionAdapterBase<Selector>
    {
        public SelectorRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory) : base(regionBehaviorFactory) { }

        protected override void Adapt(IRegion region, Selector regionTarget) { }

        protected override void AttachBehaviors(IRegion region, Selector regionTarget)
        {
            region.Behaviors.Add(SelectorItemsSourceSyncBehavior.BehaviorKey, new SelectorItemsSourceSyncBehavior { HostControl = regionTarget });
            base.AttachBehaviors(region, regionTarget);
        }

        protected override IRegion CreateRegion() => new Region();
    }

    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> _mappings = new();

        public void RegisterMapping(Type controlType, IRegionAdapter adapter)
        {
            if (controlType == null) throw new ArgumentNullException(nameof(controlType));
            if (adapter == null) throw new ArgumentNullException(nameof(adapter));
            if (_mappings.ContainsKey(controlType))
                throw new InvalidOperationException($"A region adapter is already registered for {controlType.Name}.");
            _mappings.Add(controlType, adapter);
        }

        public void RegisterMapping<TControl>(IRegionAdapter adapter) => RegisterMapping(typeof(TControl), adapter);

        public void RegisterMapping<TControl, TAdapter>() where TAdapter : IRegionAdapter =>
            RegisterMapping(typeof(TControl), ContainerLocator.Container.Resolve<TAdapter>());

        /// <summary>The adapter of the type or of its nearest base type that has one.</summary>
        public IRegionAdapter GetMapping(Type controlType)
        {
            for (var type = controlType; type != null; type = type.BaseType)
                if (_mappings.TryGetValue(type, out var adapter)) return adapter;
            throw new KeyNotFoundException($"No region adapter is registered for {controlType.Name}.");
        }

        public T GetMapping<T>() where T : IRegionAdapter => (T)GetMapping(typeof(T));
    }

    public interface IRegionBehavior
    {
        IRegion Region { get; set; }
        void Attach();
    }

    public abstract class RegionBehavior : IRegionBehavior
    {
        private IRegion _region;

        public IRegion Region
        {
            get => _region;
            set
            {
                if (IsAttached) throw new InvalidOperationException("The behaviour is already attached to a region.");
                _region = value;
            }
        }

        public bool IsAttached { get; private set; }

        public void Attach()
        {
            if (_region == null) throw new InvalidOperationException("The behaviour has no region to attach to.");
            IsAttached = true;
            OnAttach();
        }

        protected abstract void OnAttach();
    }

    public interface IRegionBehaviorCollection : IEnumerable<KeyValuePair<string, IRegionBehavior>>
    {
        IRegionBehavior this[string key] { get; }
        void Add(string key, IRegionBehavior regionBehavior);
        bool ContainsKey(string key);
    }

    public class RegionBehaviorCollection : IRegionBehaviorCollection
    {
        private readonly IRegion _region;
        private readonly Dictionary<string, IRegionBehavior> _behaviors = new();

        public RegionBehaviorCollection(IRegion region) => _region = region;

        public IRegionBehavior this[string key] => _behaviors[key];

        public void Add(string key, IRegionBehavior regionBehavior)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            if (regionBehavior == null) throw new ArgumentNullException(nameof(regionBehavior));
            if (_behaviors.ContainsKey(key)) throw new ArgumentException($"A behaviour with key '{key}' is already in the region.", nameof(key));
            _behaviors.Add(key, regionBehavior);
            regionBehavior.Region = _region;
            regionBehavior.Attach();
        }

        public bool ContainsKey(string key) => _behaviors.ContainsKey(key);

        public IEnumerator<KeyValuePair<string, IRegionBehavior>> GetEnumerator() => _behaviors.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IRegionBehaviorFactory : IEnumerable<string>
    {
        void AddIfMissing(string behaviorKey, Type behaviorType);
        bool ContainsKey(string behaviorKey);
        IRegionBehavior CreateFromKey(string key);
    }

    /// <summary>The behaviours that every new region gets, made through the container.</summary>
    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly IContainerExtension _container;
        private readonly Dictionary<string, Type> _types = new();

        public RegionBehaviorFactory(IContainerExtension container) => _container = container;

        public void AddIfMissing(string behaviorKey, Type behaviorType)
        {
            if (!typeof(IRegionBehavior).IsAssignableFrom(behaviorType))
                throw new ArgumentException($"{behaviorType.Name} is no IRegionBehavior.", nameof(behaviorType));
            _types.TryAdd(behaviorKey, behaviorType);
        }

        public bool ContainsKey(string behaviorKey) => _types.ContainsKey(behaviorKey);

        public IRegionBehavior CreateFromKey(string key) =>
            _types.TryGetValue(key, out var type) ? (IRegionBehavior)_container.Resolve(type) : throw new ArgumentException($"No behaviour has the key '{key}'.", nameof(key));

        public IEnumerator<string> GetEnumerator() => _types.Keys.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Adds to the region the views registered for its name, then and later.</summary>
    public class AutoPopulateRegionBehavior : RegionBehavior
    {
        public const string BehaviorKey = "AutoPopulate";
        private readonly IRegionViewRegistry _registry;

        public AutoPopulateRegionBehavior(IRegionViewRegistry registry) => _registry = registry;

        protected override void OnAttach()
        {
            if (string.IsNullOrEmpty(Region.Name))
                Region.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(IRegion.Name) && !string.IsNullOrEmpty(Region.Name)) StartPopulating();
                };
            else
                StartPopulating();
        }

        private void StartPopulating()
        {
            foreach (var view in _registry.GetContents(Region.Name))
                if (!Region.Views.Contains(view)) Region.Add(view);
            _registry.ContentRegistered += (s, e) =>
            {
                if (e.RegionName == Region.Name) Region.Add(e.GetView());
            };
        }
    }

    /// <summary>Tells views and their view models that are IActiveAware when they become active or inactive.</summary>
    public class RegionActiveAwareBehavior : RegionBehavior
    {
        public const string BehaviorKey = "ActiveAware";

        protected override void OnAttach() => Region.ActiveViews.CollectionChanged += OnActiveViewsChanged;

        private static void OnActiveViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Prism also passes the change on to views of child regions marked with
            // SyncActiveStateAttribute. Here only the view and its view model are told.
            if (e.Action == NotifyCollectionChangedAction.Add)
                foreach (var view in e.NewItems) MvvmHelpers.ViewAndViewModelAction<IActiveAware>(view, a => a.IsActive = true);
            else if (e.Action == NotifyCollectionChangedAction.Remove)
                foreach (var view in e.OldItems) MvvmHelpers.ViewAndViewModelAction<IActiveAware>(view, a => a.IsActive = false);
        }
    }

    /// <summary>Removes a view from the region when it is deactivated, unless it (or its view model) keeps alive.</summary>
    public class RegionMemberLifetimeBehavior : RegionBehavior
    {
        public const string BehaviorKey = "RegionMemberLifetimeBehavior";

        protected override void OnAttach() => Region.ActiveViews.CollectionChanged += OnActiveViewsChanged;

        private void OnActiveViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Remove) return;
            foreach (var view in e.OldItems)
                if (!KeepAlive(view) && Region.Views.Contains(view)) Region.Remove(view);
        }

        private static bool KeepAlive(object view)
        {
            var lifetime = MvvmHelpers.GetImplementerFromViewOrViewModel<IRegionMemberLifetime>(view);
            if (lifetime != null) return lifetime.KeepAlive;
            var attribute = (RegionMemberLifetimeAttribute)Attribute.GetCustomAttribute(view.GetType(), typeof(RegionMemberLifetimeAttribute))
                            ?? (view is FrameworkElement { DataContext: { } vm }
                                ? (RegionMemberLifetimeAttribute)Attribute.GetCustomAttribute(vm.GetType(), typeof(RegionMemberLifetimeAttribute))
                                : null);
            return attribute?.KeepAlive ?? true;
        }
    }

    /// <summary>Keeps a Selector's items equal to the region's views and its selection equal to the active view.</summary>
    public class SelectorItemsSourceSyncBehavior : RegionBehavior
    {
        public const string BehaviorKey = "SelectorItemsSourceSyncBehavior";
        private bool _updatingFromSelection;

        public Selector HostControl { get; set; }

        protected override void OnAttach()
        {
            if (HostControl.ItemsSource != null || BindingOperations.GetBinding(HostControl, ItemsControl.ItemsSourceProperty) != null)
                throw new InvalidOperationException("The Selector of a region must have no ItemsSource of its own.");
            foreach (var item in HostControl.Items.Cast<object>().ToList())
                Region.Add(item);
            foreach (var view in Region.Views)
                if (!HostControl.Items.Contains(view)) HostControl.Items.Add(view);
            if (Region.ActiveViews.Any()) HostControl.SelectedItem = Region.ActiveViews.First();

            HostControl.SelectionChanged += OnSelectionChanged;
            Region.ActiveViews.CollectionChanged += OnActiveViewsChanged;
            Region.Views.CollectionChanged += OnViewsChanged;
        }

        private void OnViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var index = e.NewStartingIndex;
                foreach (var item in e.NewItems)
                {
                    if (index >= 0 && index <= HostControl.Items.Count) HostControl.Items.Insert(index++, item);
                    else HostControl.Items.Add(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems) HostControl.Items.Remove(item);
            }
        }

        private void OnActiveViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_updatingFromSelection) return;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                var selected = HostControl.SelectedItem;
                if (selected != null && !ReferenceEquals(selected, e.NewItems[0]) && Region.ActiveViews.Contains(selected) && Region is not AllActiveRegion)
                    Region.Deactivate(selected);
                HostControl.SelectedItem = e.NewItems[0];
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems.Contains(HostControl.SelectedItem))
            {
                HostControl.SelectedItem = null;
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections inside the views bubble up here too; only the host's own count.
            if (!ReferenceEquals(e.OriginalSource, sender)) return;
            _updatingFromSelection = true;
            try
            {
                foreach (var item in e.RemovedItems)
                    if (Region.Views.Contains(item) && Region.ActiveViews.Contains(item) && Region is not AllActiveRegion) Region.Deactivate(item);
                foreach (var item in e.AddedItems)
                    if (Region.Views.Contains(item) && !Region.ActiveViews.Contains(item)) Region.Activate(item);
            }
            finally
            {
                _updatingFromSelection = false;
            }
        }
    }

    public static class RegionDefaults
    {
        /// <summary>The adapters that a PrismApplication registers: Selector, ItemsControl, ContentControl.</summary>
        public static void RegisterDefaultRegionAdapterMappings(this RegionAdapterMappings mappings)
        {
            mappings.RegisterMapping<Selector, SelectorRegionAdapter>();
            mappings.RegisterMapping<ItemsControl, ItemsControlRegionAdapter>();
            mappings.RegisterMapping<ContentControl, ContentControlRegionAdapter>();
        }

        /// <summary>The behaviours that every region gets.</summary>
        public static void RegisterDefaultRegionBehaviors(this IRegionBehaviorFactory factory)
        {
            // Only three behaviours are made default here. Prism's default list also includes
            // others, such as region-context binding, region-manager registration, clearing of
            // child views and destructible-region behaviours.
            factory.AddIfMissing(AutoPopulateRegionBehavior.BehaviorKey, typeof(AutoPopulateRegionBehavior));
            factory.AddIfMissing(RegionActiveAwareBehavior.BehaviorKey, typeof(RegionActiveAwareBehavior));
            factory.AddIfMissing(RegionMemberLifetimeBehavior.BehaviorKey, typeof(RegionMemberLifetimeBehavior));
        }
    }
}
