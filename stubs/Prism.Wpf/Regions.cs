// Stand-in for Prism.Regions (Prism.Wpf, not served): regions, their views, the region manager with its
// attached properties RegionName and RegionManager, and the creation of a region once its host element
// finds a region manager up its tree.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Prism.Ioc;

namespace Prism.Regions
{
    /// <summary>A read-only, observable list of the views of a region.</summary>
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    public class ViewsCollection : ReadOnlyObservableCollection<object>, IViewsCollection
    {
        public ViewsCollection(ObservableCollection<object> list) : base(list) { }
    }

    public interface IRegion : INavigateAsync, INotifyPropertyChanged
    {
        IViewsCollection Views { get; }
        IViewsCollection ActiveViews { get; }
        object Context { get; set; }
        string Name { get; set; }
        IRegionManager RegionManager { get; set; }
        IRegionBehaviorCollection Behaviors { get; }
        IRegionNavigationService NavigationService { get; set; }
        IRegionManager Add(object view);
        /// <summary>
        /// Unlike Prism's IRegion, this one has no Add overload taking createRegionManagerScope, so
        /// a view cannot be given a scoped region manager of its own.
        /// </summary>
        IRegionManager Add(object view, string viewName);
        void Remove(object view);
        void RemoveAll();
        void Activate(object view);
        void Deactivate(object view);
        object GetView(string viewName);
    }

    /// <summary>A region whose views may be active in any number.</summary>
    public class Region : IRegion
    {
        private readonly ObservableCollection<object> _views = new();
        private readonly ObservableCollection<object> _activeViews = new();
        private readonly Dictionary<string, object> _namedViews = new(StringComparer.Ordinal);
        private string _name;
        private object _context;
        private IRegionManager _regionManager;
        private IRegionNavigationService _navigationService;

        public Region()
        {
            Views = new ViewsCollection(_views);
            ActiveViews = new ViewsCollection(_activeViews);
            Behaviors = new RegionBehaviorCollection(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IViewsCollection Views { get; }

        public IViewsCollection ActiveViews { get; }

        public IRegionBehaviorCollection Behaviors { get; }

        public string Name
        {
            get => _name;
            set
            {
                if (_name != null && _name != value)
                    throw new InvalidOperationException($"The region name is already set to '{_name}'.");
                _name = value;
                OnPropertyChanged();
            }
        }

        public object Context
        {
            get => _context;
            set
            {
                _context = value;
                OnPropertyChanged();
            }
        }

        public IRegionManager RegionManager
        {
            get => _regionManager;
            set
            {
                _regionManager = value;
                OnPropertyChanged();
            }
        }

        public IRegionNavigationService NavigationService
        {
            get
            {
                if (_navigationService == null)
                {
                    _navigationService = ContainerLocator.Container.Resolve<IRegionNavigationService>();
                    _navigationService.Region = this;
                }
                return _navigationService;
            }
            set => _navigationService = value;
        }

        public IRegionManager Add(object view) => Add(view, null);

        public virtual IRegionManager Add(object view, string viewName)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (viewName != null)
            {
                if (_namedViews.ContainsKey(viewName))
                    throw new InvalidOperationException($"A view named '{viewName}' is already in region '{Name}'.");
                _namedViews[viewName] = view;
            }
            // A view that is a DependencyObject gets this region's manager, so regions inside it find one.
            if (view is DependencyObject element && RegionManager != null && Regions.RegionManager.GetRegionManager(element) == null)
                Regions.RegionManager.SetRegionManager(element, RegionManager);
            // The same view can be added twice here and then sits in Views twice, while Prism's
            // Region throws InvalidOperationException for a view it already holds. Views here also
            // keep the order they were added in, whereas Prism sorts them with the region's
            // SortComparison, which by default orders them by ViewSortHint.
            _views.Add(view);
            return RegionManager;
        }

        public virtual void Remove(object view)
        {
            if (!_views.Contains(view))
                throw new ArgumentException("The view is not in this region.", nameof(view));
            if (_activeViews.Contains(view)) _activeViews.Remove(view);
            foreach (var key in _namedViews.Where(p => ReferenceEquals(p.Value, view)).Select(p => p.Key).ToList())
                _namedViews.Remove(key);
            _views.Remove(view);
            if (view is DependencyObject element && ReferenceEquals(Regions.RegionManager.GetRegionManager(element), RegionManager))
                element.ClearValue(Regions.RegionManager.RegionManagerProperty);
        }

        public void RemoveAll()
        {
            foreach (var view in _views.ToList()) Remove(view);
        }

        public virtual void Activate(object view)
        {
            if (!_views.Contains(view))
                throw new ArgumentException("The view is not in this region.", nameof(view));
            if (!_activeViews.Contains(view)) _activeViews.Add(view);
        }

        public virtual void Deactivate(object view)
        {
            if (!_views.Contains(view))
                throw new ArgumentException("The view is not in this region.", nameof(view));
            if (_activeViews.Contains(view)) _activeViews.Remove(view);
        }

        public object GetView(string viewName) => _namedViews.TryGetValue(viewName, out var view) ? view : null;

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback) =>
            RequestNavigate(target, navigationCallback, null);

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters) =>
            NavigationService.RequestNavigate(target, navigationCallback, navigationParameters);

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>A region with at most one active view: activating one deactivates the other.</summary>
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            var current = ActiveViews.FirstOrDefault();
            if (current != null && !ReferenceEquals(current, view) && Views.Contains(current))
                base.Deactivate(current);
            base.Activate(view);
        }
    }

    /// <summary>A region whose views are all active while they are in it.</summary>
    public class AllActiveRegion : Region
    {
        public override IRegionManager Add(object view, string viewName)
        {
            var manager = base.Add(view, viewName);
            base.Activate(view);
            return manager;
        }

        public override void Deactivate(object view) =>
            throw new InvalidOperationException("Views of an AllActiveRegion cannot be deactivated.");
    }

    public interface IRegionCollection : IEnumerable<IRegion>, INotifyCollectionChanged
    {
        IRegion this[string regionName] { get; }
        void Add(IRegion region);
        void Add(string regionName, IRegion region);
        bool Remove(string regionName);
        bool ContainsRegionWithName(string regionName);
    }

    /// <summary>
    /// Prism's IRegionManager also has CreateRegionManager, which makes a scoped manager; this stub
    /// has no way to make one.
    /// </summary>
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
        IRegionManager AddToRegion(string regionName, object view);
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
        void RequestNavigate(string regionName, Uri source);
        void RequestNavigate(string regionName, string source);
        void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback);
        void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback);
        void RequestNavigate(string regionName, Uri target, NavigationParameters navigationParameters);
        void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters);
        void RequestNavigate(string regionName, Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
        void RequestNavigate(string regionName, string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    public class RegionManager : IRegionManager
    {
        /// <summary>Names the region that the element hosts; the region is made once the element finds a region manager.</summary>
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        /// <summary>The region manager that regions on this element and below it register with.</summary>
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(null));

        private IRegionViewRegistry _viewRegistry;

        public RegionManager()
        {
            Regions = new RegionCollection(this);
        }

        public IRegionCollection Regions { get; }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            if (regionTarget == null) throw new ArgumentNullException(nameof(regionTarget));
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            if (regionTarget == null) throw new ArgumentNullException(nameof(regionTarget));
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            target.SetValue(RegionManagerProperty, value);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        /// <summary>Makes every region whose host element can now find its region manager.</summary>
        public static void UpdateRegions() => RegionCreation.UpdatePending();

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d) || e.NewValue == null) return;
            RegionCreation.Track(d);
        }

        private IRegionViewRegistry ViewRegistry => _viewRegistry ??= ContainerLocator.Container.Resolve<IRegionViewRegistry>();

        public IRegionManager AddToRegion(string regionName, object view)
        {
            Regions[regionName].Add(view);
            return this;
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            ViewRegistry.RegisterViewWithRegion(regionName, viewType);
            return this;
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            ViewRegistry.RegisterViewWithRegion(regionName, getContentDelegate);
            return this;
        }

        public void RequestNavigate(string regionName, Uri source) => RequestNavigate(regionName, source, ReportFailure, null);
        public void RequestNavigate(string regionName, string source) => RequestNavigate(regionName, ToUri(source), ReportFailure, null);
        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback) => RequestNavigate(regionName, source, navigationCallback, null);
        public void RequestNavigate(string regionName, string source, Action<NavigationResult> navigationCallback) => RequestNavigate(regionName, ToUri(source), navigationCallback, null);
        public void RequestNavigate(string regionName, Uri target, NavigationParameters navigationParameters) => RequestNavigate(regionName, target, ReportFailure, navigationParameters);
        public void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters) => RequestNavigate(regionName, ToUri(target), ReportFailure, navigationParameters);
        public void RequestNavigate(string regionName, string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters) =>
            RequestNavigate(regionName, ToUri(target), navigationCallback, navigationParameters);

        /// <summary>Navigates the named region; a region that does not exist gives a failed result.</summary>
        public void RequestNavigate(string regionName, Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            if (navigationCallback == null) throw new ArgumentNullException(nameof(navigationCallback));
            if (Regions.ContainsRegionWithName(regionName))
                Regions[regionName].RequestNavigate(target, navigationCallback, navigationParameters);
            else
                navigationCallback(new NavigationResult(new NavigationContext(null, target, navigationParameters),
                    new KeyNotFoundException($"The region manager does not contain the region '{regionName}'.")));
        }

        private static Uri ToUri(string source) => new(source, UriKind.RelativeOrAbsolute);

        // Callers that pass no callback still hear of a failure through the trace listeners.
        private static void ReportFailure(NavigationResult result)
        {
            if (result.Error != null)
                System.Diagnostics.Trace.TraceError($"Navigation to '{result.Context?.Uri}' failed: {result.Error}");
        }

        private sealed class RegionCollection : IRegionCollection
        {
            private readonly RegionManager _owner;
            private readonly List<IRegion> _regions = new();

            public RegionCollection(RegionManager owner) => _owner = owner;

            public event NotifyCollectionChangedEventHandler CollectionChanged;

            public IRegion this[string regionName]
            {
                get
                {
                    UpdateRegions();
                    return Find(regionName) ?? throw new KeyNotFoundException($"The region manager does not contain the region '{regionName}'.");
                }
            }

            public void Add(IRegion region)
            {
                if (region == null) throw new ArgumentNullException(nameof(region));
                if (region.Name == null) throw new InvalidOperationException("A region needs a name to be added to a region manager.");
                // A host made again (a view shown anew) replaces the region of the same name it had before.
                var old = Find(region.Name);
                // If a region of the same name is already there, it is dropped and the new one is
                // added in its place. Prism's region collection instead throws ArgumentException
                // for a name that is already registered.
                if (old != null) Remove(region.Name);
                _regions.Add(region);
                region.RegionManager = _owner;
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, region, _regions.Count - 1));
            }

            public void Add(string regionName, IRegion region)
            {
                if (region.Name == null) region.Name = regionName;
                else if (region.Name != regionName)
                    throw new ArgumentException($"The region is named '{region.Name}', not '{regionName}'.", nameof(regionName));
                Add(region);
            }

            public bool Remove(string regionName)
            {
                var region = Find(regionName);
                if (region == null) return false;
                var index = _regions.IndexOf(region);
                _regions.RemoveAt(index);
                region.RegionManager = null;
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, region, index));
                return true;
            }

            public bool ContainsRegionWithName(string regionName)
            {
                UpdateRegions();
                return Find(regionName) != null;
            }

            private IRegion Find(string regionName) => _regions.FirstOrDefault(r => r.Name == regionName);

            public IEnumerator<IRegion> GetEnumerator()
            {
                UpdateRegions();
                return _regions.ToList().GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }

    /// <summary>
    /// Makes the region of an element that names one, as soon as a region manager is found on the element
    /// or above it: when the element loads, or when <see cref="RegionManager.UpdateRegions"/> is called.
    /// </summary>
    internal static class RegionCreation
    {
        private static readonly List<WeakReference<DependencyObject>> Pending = new();
        private static readonly ConditionalWeakTable<DependencyObject, IRegion> Created = new();

        public static void Track(DependencyObject element)
        {
            lock (Pending) Pending.Add(new WeakReference<DependencyObject>(element));
            if (element is FrameworkElement fe)
                fe.Loaded += (s, e) => TryCreate(fe);
        }

        public static void UpdatePending()
        {
            List<WeakReference<DependencyObject>> pending;
            lock (Pending) pending = Pending.ToList();
            foreach (var reference in pending)
            {
                if (!reference.TryGetTarget(out var element) || TryCreate(element))
                    lock (Pending) Pending.Remove(reference);
            }
        }

        /// <summary>True once the element's region exists.</summary>
        private static bool TryCreate(DependencyObject element)
        {
            if (!element.CheckAccess())
                return element.Dispatcher.Invoke(() => TryCreate(element));
            if (Created.TryGetValue(element, out _)) return true;
            var regionName = RegionManager.GetRegionName(element);
            if (regionName == null) return true;
            var regionManager = FindRegionManager(element);
            if (regionManager == null || ContainerLocator.Container == null) return false;

            var adapter = ContainerLocator.Container.Resolve<RegionAdapterMappings>().GetMapping(element.GetType());
            var region = adapter.Initialize(element, regionName);
            Created.AddOrUpdate(element, region);
            regionManager.Regions.Add(region);
            return true;
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            for (var current = element; current != null; current = Parent(current))
            {
                var manager = RegionManager.GetRegionManager(current);
                if (manager != null) return manager;
            }
            return null;
        }

        private static DependencyObject Parent(DependencyObject element) =>
            LogicalTreeHelper.GetParent(element)
            ?? (element is Visual or Visual3D ? VisualTreeHelper.GetParent(element) : null)
            ?? (element as FrameworkElement)?.TemplatedParent;
    }
}
