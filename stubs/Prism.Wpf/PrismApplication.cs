// Stand-in for Prism's PrismApplicationBase (Prism.Wpf) and the Unity PrismApplication (Prism.Unity.Wpf),
// not served: the start-up order of a Prism 8 application - container, required types, the app's types,
// module catalog, region adapters and behaviours, shell, modules - with the same overridable steps.
using System.Windows;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Mvvm;
using Prism.Regions;

namespace Prism
{
    public abstract class PrismApplicationBase : Application
    {
        private IContainerExtension _containerExtension;
        private IModuleCatalog _moduleCatalog;

        public IContainerProvider Container => _containerExtension;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ConfigureViewModelLocator();
            Initialize();
            OnInitialized();
        }

        /// <summary>View models are made through the container.</summary>
        protected virtual void ConfigureViewModelLocator() =>
            ViewModelLocationProvider.SetDefaultViewModelFactory((view, type) => Container.Resolve(type));

        protected virtual void Initialize()
        {
            ContainerLocator.SetContainerExtension(CreateContainerExtension);
            _containerExtension = ContainerLocator.Current;
            _moduleCatalog = CreateModuleCatalog();
            RegisterRequiredTypes(_containerExtension);
            RegisterTypes(_containerExtension);
            _containerExtension.FinalizeExtension();

            ConfigureModuleCatalog(_moduleCatalog);
            ConfigureRegionAdapterMappings(_containerExtension.Resolve<RegionAdapterMappings>());
            ConfigureDefaultRegionBehaviors(_containerExtension.Resolve<IRegionBehaviorFactory>());
            RegisterFrameworkExceptionTypes();

            var shell = CreateShell();
            if (shell != null)
            {
                MvvmHelpers.AutowireViewModel(shell);
                RegionManager.SetRegionManager(shell, _containerExtension.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
                InitializeShell(shell);
            }

            InitializeModules();
        }

        protected abstract IContainerExtension CreateContainerExtension();

        /// <summary>
        /// Prism also registers its dialog service and dialog window among the required types; this
        /// stub registers neither.
        /// </summary>
        protected virtual void RegisterRequiredTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance(_moduleCatalog);
            containerRegistry.RegisterSingleton<IModuleInitializer, ModuleInitializer>();
            containerRegistry.RegisterSingleton<IModuleManager, ModuleManager>();
            containerRegistry.RegisterSingleton<RegionAdapterMappings>();
            containerRegistry.RegisterSingleton<IRegionManager, RegionManager>();
            containerRegistry.RegisterSingleton<IRegionNavigationContentLoader, RegionNavigationContentLoader>();
            containerRegistry.RegisterSingleton<IEventAggregator, EventAggregator>();
            containerRegistry.RegisterSingleton<IRegionViewRegistry, RegionViewRegistry>();
            containerRegistry.RegisterSingleton<IRegionBehaviorFactory, RegionBehaviorFactory>();
            containerRegistry.Register<IRegionNavigationJournalEntry, RegionNavigationJournalEntry>();
            containerRegistry.Register<IRegionNavigationJournal, RegionNavigationJournal>();
            containerRegistry.Register<IRegionNavigationService, RegionNavigationService>();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual IModuleCatalog CreateModuleCatalog() => new ModuleCatalog();

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog) { }

        protected virtual void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings) =>
            regionAdapterMappings?.RegisterDefaultRegionAdapterMappings();

        protected virtual void ConfigureDefaultRegionBehaviors(IRegionBehaviorFactory regionBehaviors) =>
            regionBehaviors?.RegisterDefaultRegionBehaviors();

        protected virtual void RegisterFrameworkExceptionTypes() { }

        protected abstract Window CreateShell();

        protected virtual void InitializeShell(Window shell) => MainWindow = shell;

        protected virtual void InitializeModules() => _containerExtension.Resolve<IModuleManager>().Run();

        protected virtual void OnInitialized() => MainWindow?.Show();
    }
}

namespace Prism.Unity
{
    using Prism.Ioc;

    /// <summary>A Prism application on a Unity container.</summary>
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected override IContainerExtension CreateContainerExtension() => new UnityContainerExtension();
    }
}
