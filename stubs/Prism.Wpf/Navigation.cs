// Stand-in for region navigation in Prism.Regions (Prism.Wpf, not served): navigation by view name, its
// context, parameters and result, the journal (GoBack/GoForward), the loader that finds or makes the
// target view, and the registry of views shown in a region by name.
using System.Windows;
using Prism.Common;
using Prism.Ioc;

namespace Prism.Regions
{
    public interface INavigateAsync
    {
        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback);
        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    /// <summary>A view or view model told when it is navigated to or from.</summary>
    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedTo(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    /// <summary>A view or view model that may refuse to be navigated away from.</summary>
    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    /// <summary>Whether a view stays in its region once deactivated.</summary>
    public interface IRegionMemberLifetime
    {
        bool KeepAlive { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegionMemberLifetimeAttribute : Attribute
    {
        public bool KeepAlive { get; set; } = true;
    }

    public class NavigationParameters : ParametersBase
    {
        public NavigationParameters() { }

        public NavigationParameters(string query) : base(query) { }
    }

    public class NavigationContext
    {
        public NavigationContext(IRegionNavigationService navigationService, Uri uri) : this(navigationService, uri, null) { }

        /// <summary>The parameters are those given, plus those in the URI's query.</summary>
        public NavigationContext(IRegionNavigationService navigationService, Uri uri, NavigationParameters navigationParameters)
        {
            NavigationService = navigationService;
            Uri = uri;
            Parameters = navigationParameters ?? new NavigationParameters();
            var text = uri?.OriginalString ?? string.Empty;
            var queryAt = text.IndexOf('?');
            if (queryAt >= 0)
                foreach (var pair in new NavigationParameters(text[queryAt..]))
                    if (!Parameters.ContainsKey(pair.Key)) Parameters.Add(pair.Key, pair.Value);
        }

        public IRegionNavigationService NavigationService { get; }

        public Uri Uri { get; }

        public NavigationParameters Parameters { get; }
    }

    public class NavigationResult
    {
        public NavigationResult(NavigationContext context, bool? result)
        {
            Context = context;
            Result = result;
        }

        public NavigationResult(NavigationContext context, Exception error)
        {
            Context = context;
            Error = error;
            Result = false;
        }

        public bool? Result { get; }

        public Exception Error { get; }

        public NavigationContext Context { get; }
    }

    /// <summary>
    /// Unlike Prism's IRegionNavigationService, this one has no Navigating, Navigated or
    /// NavigationFailed events, so callers learn of a failure only through the NavigationResult
    /// given to their callback.
    /// </summary>
    public interface IRegionNavigationService : INavigateAsync
    {
        IRegion Region { get; set; }
        IRegionNavigationJournal Journal { get; }
    }

    public interface IRegionNavigationJournalEntry
    {
        Uri Uri { get; set; }
        NavigationParameters Parameters { get; set; }
    }

    public class RegionNavigationJournalEntry : IRegionNavigationJournalEntry
    {
        public Uri Uri { get; set; }
        public NavigationParameters Parameters { get; set; }
        public override string ToString() => Uri?.ToString() ?? base.ToString();
    }

    public interface IRegionNavigationJournal
    {
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        IRegionNavigationJournalEntry CurrentEntry { get; }
        INavigateAsync NavigationTarget { get; set; }
        void GoBack();
        void GoForward();
        void RecordNavigation(IRegionNavigationJournalEntry entry, bool persistInHistory);
        void Clear();
    }

    /// <summary>The history of one region's navigation.</summary>
    public class RegionNavigationJournal : IRegionNavigationJournal
    {
        private readonly Stack<IRegionNavigationJournalEntry> _back = new();
        private readonly Stack<IRegionNavigationJournalEntry> _forward = new();
        private bool _navigatingInternal;

        public INavigateAsync NavigationTarget { get; set; }

        public IRegionNavigationJournalEntry CurrentEntry { get; private set; }

        public bool CanGoBack => _back.Count > 0;

        public bool CanGoForward => _forward.Count > 0;

        public void GoBack()
        {
            if (!CanGoBack) return;
            var entry = _back.Peek();
            Navigate(entry, () =>
            {
                if (CurrentEntry != null) _forward.Push(CurrentEntry);
                _back.Pop();
                CurrentEntry = entry;
            });
        }

        public void GoForward()
        {
            if (!CanGoForward) return;
            var entry = _forward.Peek();
            Navigate(entry, () =>
            {
                if (CurrentEntry != null) _back.Push(CurrentEntry);
                _forward.Pop();
                CurrentEntry = entry;
            });
        }

        public void RecordNavigation(IRegionNavigationJournalEntry entry, bool persistInHistory)
        {
            if (_navigatingInternal) return;
            if (CurrentEntry != null) _back.Push(CurrentEntry);
            _forward.Clear();
            CurrentEntry = persistInHistory ? entry : null;
        }

        public void Clear()
        {
            CurrentEntry = null;
            _back.Clear();
            _forward.Clear();
        }

        private void Navigate(IRegionNavigationJournalEntry entry, Action onSuccess)
        {
            _navigatingInternal = true;
            NavigationTarget.RequestNavigate(entry.Uri, result =>
            {
                _navigatingInternal = false;
                if (result.Result == true) onSuccess();
            }, entry.Parameters);
        }
    }

    /// <summary>
    /// Navigates one region: asks the active views whether they may be left, finds or makes the target view,
    /// activates it, records the step in the journal and tells views and view models (INavigationAware).
    /// </summary>
    public class RegionNavigationService : IRegionNavigationService
    {
        private readonly IRegionNavigationContentLoader _contentLoader;
        private NavigationContext _current;

        public RegionNavigationService(IRegionNavigationContentLoader contentLoader, IRegionNavigationJournal journal)
        {
            _contentLoader = contentLoader;
            Journal = journal;
            Journal.NavigationTarget = this;
        }

        public IRegion Region { get; set; }

        public IRegionNavigationJournal Journal { get; }

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback) =>
            RequestNavigate(target, navigationCallback, null);

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            if (navigationCallback == null) throw new ArgumentNullException(nameof(navigationCallback));
            var context = new NavigationContext(this, target, navigationParameters);
            try
            {
                if (Region == null) throw new InvalidOperationException("The navigation service has no region.");
                if (target == null) throw new ArgumentNullException(nameof(target));
                _current = context;
                var activeViews = Region.ActiveViews.ToArray();
                ConfirmFrom(activeViews, 0, context, navigationCallback);
            }
            catch (Exception e)
            {
                navigationCallback(new NavigationResult(context, e));
            }
        }

        // Each active view, then its view model, may refuse; the navigation goes on only if none does.
        private void ConfirmFrom(object[] activeViews, int index, NavigationContext context, Action<NavigationResult> callback)
        {
            if (index == activeViews.Length)
            {
                Execute(activeViews, context, callback);
                return;
            }
            var view = activeViews[index];
            var askers = new[] { view, (view as FrameworkElement)?.DataContext }.OfType<IConfirmNavigationRequest>().Distinct().ToArray();
            Ask(askers, 0, context, ok =>
            {
                if (!ok) callback(new NavigationResult(context, false));
                else ConfirmFrom(activeViews, index + 1, context, callback);
            });
        }

        private void Ask(IConfirmNavigationRequest[] askers, int index, NavigationContext context, Action<bool> then)
        {
            if (index == askers.Length)
            {
                then(true);
                return;
            }
            askers[index].ConfirmNavigationRequest(context, ok =>
            {
                if (!ReferenceEquals(_current, context)) return; // a later request has taken over
                if (ok) Ask(askers, index + 1, context, then);
                else then(false);
            });
        }

        private void Execute(object[] activeViews, NavigationContext context, Action<NavigationResult> callback)
        {
            try
            {
                foreach (var view in activeViews)
                    MvvmHelpers.ViewAndViewModelAction<INavigationAware>(view, n => n.OnNavigatedFrom(context));

                var target = _contentLoader.LoadContent(Region, context);
                Region.Activate(target);
                // Every navigation is recorded here with persistInHistory true. Prism instead asks
                // the target view or its view model (IJournalAware) whether the entry belongs in
                // the history.
                Journal.RecordNavigation(new RegionNavigationJournalEntry { Uri = context.Uri, Parameters = context.Parameters }, true);
                MvvmHelpers.ViewAndViewModelAction<INavigationAware>(target, n => n.OnNavigatedTo(context));
                callback(new NavigationResult(context, true));
            }
            catch (Exception e)
            {
                callback(new NavigationResult(context, e));
            }
        }
    }

    public interface IRegionNavigationContentLoader
    {
        object LoadContent(IRegion region, NavigationContext navigationContext);
    }

    /// <summary>
    /// Finds the navigation target among the region's views (by type name, or by the type registered under the
    /// name), asking INavigationAware views whether they take it; otherwise makes the view registered for
    /// navigation under that name, wires its view model and adds it to the region.
    /// </summary>
    public class RegionNavigationContentLoader : IRegionNavigationContentLoader
    {
        private readonly IContainerExtension _container;

        public RegionNavigationContentLoader(IContainerExtension container) => _container = container;

        public object LoadContent(IRegion region, NavigationContext navigationContext)
        {
            if (region == null) throw new ArgumentNullException(nameof(region));
            if (navigationContext == null) throw new ArgumentNullException(nameof(navigationContext));
            var contract = GetContract(navigationContext.Uri);

            var accepting = GetCandidatesFromRegion(region, contract).Where(view =>
            {
                var aware = MvvmHelpers.GetImplementerFromViewOrViewModel<INavigationAware>(view);
                return aware == null || aware.IsNavigationTarget(navigationContext);
            });
            var existing = accepting.FirstOrDefault();
            if (existing != null) return existing;

            var view = CreateNewRegionItem(contract);
            region.Add(view);
            return view;
        }

        protected virtual object CreateNewRegionItem(string candidateTargetContract)
        {
            if (!NavigationRegistry.Contains(candidateTargetContract) && !_container.IsRegistered(typeof(object), candidateTargetContract))
                throw new InvalidOperationException($"Cannot create navigation target '{candidateTargetContract}': nothing is registered for navigation under that name.");
            var view = _container.Resolve(typeof(object), candidateTargetContract);
            MvvmHelpers.AutowireViewModel(view);
            return view;
        }

        protected virtual IEnumerable<object> GetCandidatesFromRegion(IRegion region, string candidateNavigationContract)
        {
            var candidates = region.Views.Where(v => IsMatch(v.GetType(), candidateNavigationContract)).ToList();
            if (candidates.Count == 0 && NavigationRegistry.TryGetType(candidateNavigationContract, out var registered))
                candidates = region.Views.Where(v => v.GetType() == registered).ToList();
            return candidates;
        }

        private static bool IsMatch(Type viewType, string contract) =>
            string.Equals(viewType.Name, contract, StringComparison.Ordinal) || string.Equals(viewType.FullName, contract, StringComparison.Ordinal);

        private static string GetContract(Uri uri)
        {
            var text = uri.IsAbsoluteUri ? uri.AbsolutePath : uri.OriginalString;
            var queryAt = text.IndexOf('?');
            if (queryAt >= 0) text = text[..queryAt];
            return text.TrimStart('/');
        }
    }

    /// <summary>The view types registered for navigation, by name.</summary>
    internal static class NavigationRegistry
    {
        /// <summary>
        /// Navigation names are kept in this static map, which all containers share and which has
        /// no way to remove an entry. Prism instead finds the view type for a name through the
        /// container's registrations.
        /// </summary>
        private static readonly Dictionary<string, Type> Types = new(StringComparer.Ordinal);

        public static void Register(string name, Type viewType)
        {
            lock (Types) Types[name] = viewType;
        }

        public static bool Contains(string name)
        {
            lock (Types) return Types.ContainsKey(name);
        }

        public static bool TryGetType(string name, out Type viewType)
        {
            lock (Types) return Types.TryGetValue(name, out viewType);
        }
    }

    public class ViewRegisteredEventArgs : EventArgs
    {
        public ViewRegisteredEventArgs(string regionName, Func<object> getViewDelegate)
        {
            RegionName = regionName;
            GetView = getViewDelegate;
        }

        public string RegionName { get; }

        public Func<object> GetView { get; }
    }

    public interface IRegionViewRegistry
    {
        event EventHandler<ViewRegisteredEventArgs> ContentRegistered;
        IEnumerable<object> GetContents(string regionName);
        void RegisterViewWithRegion(string regionName, Type viewType);
        void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }

    /// <summary>The views to put in a region by its name, made through the container when the region needs them.</summary>
    public class RegionViewRegistry : IRegionViewRegistry
    {
        private readonly IContainerExtension _container;
        private readonly Dictionary<string, List<Func<object>>> _contents = new(StringComparer.Ordinal);

        public RegionViewRegistry(IContainerExtension container) => _container = container;

        /// <summary>
        /// This is a plain event, so the registry holds each handler strongly, including
        /// AutoPopulateRegionBehavior's. Prism's registry keeps its ContentRegistered listeners as
        /// weak delegates.
        /// </summary>
        public event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        public IEnumerable<object> GetContents(string regionName) =>
            _contents.TryGetValue(regionName, out var list) ? list.ToList().Select(f => f()).ToList() : new List<object>();

        public void RegisterViewWithRegion(string regionName, Type viewType) =>
            RegisterViewWithRegion(regionName, () =>
            {
                var view = _container.Resolve(viewType);
                MvvmHelpers.AutowireViewModel(view);
                return view;
            });

        public void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            if (!_contents.TryGetValue(regionName, out var list)) _contents[regionName] = list = new List<Func<object>>();
            list.Add(getContentDelegate);
            ContentRegistered?.Invoke(this, new ViewRegisteredEventArgs(regionName, getContentDelegate));
        }
    }
}

namespace Prism.Ioc
{
    using Prism.Mvvm;
    using Prism.Regions;

    public static class NavigationRegistrationExtensions
    {
        /// <summary>Registers a view for navigation under the name (default: the view type's name).</summary>
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null) =>
            containerRegistry.RegisterForNavigation(typeof(TView), name);

        /// <summary>Registers a view for navigation, and its view model for the view.</summary>
        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null)
        {
            ViewModelLocationProvider.Register(typeof(TView).ToString(), typeof(TViewModel));
            containerRegistry.RegisterForNavigation(typeof(TView), name);
        }

        public static void RegisterForNavigation(this IContainerRegistry containerRegistry, Type type, string name)
        {
            if (string.IsNullOrWhiteSpace(name)) name = type.Name;
            NavigationRegistry.Register(name, type);
            containerRegistry.Register(typeof(object), type, name);
        }
    }
}
