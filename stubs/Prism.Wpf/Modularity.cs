// Stand-in for Prism.Modularity's catalog and manager (Prism.Wpf/Prism.Core, not served): modules listed
// in a catalog are made through the container, in the order of their dependencies, and each registers its
// types and is initialized.
using System.Collections.ObjectModel;
using System.Reflection;
using Prism.Ioc;

namespace Prism.Modularity
{
    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand
    }

    public enum ModuleState
    {
        NotStarted,
        LoadingTypes,
        ReadyForInitialization,
        Initializing,
        Initialized
    }

    public interface IModuleInfo
    {
        Collection<string> DependsOn { get; set; }
        InitializationMode InitializationMode { get; set; }
        string ModuleName { get; set; }
        string ModuleType { get; set; }
        string Ref { get; set; }
        ModuleState State { get; set; }
    }

    public class ModuleInfo : IModuleInfo
    {
        public ModuleInfo() : this((string)null, null) { }

        public ModuleInfo(string name, string type, params string[] dependsOn)
        {
            ModuleName = name;
            ModuleType = type;
            DependsOn = new Collection<string>((dependsOn ?? Array.Empty<string>()).ToList());
        }

        public ModuleInfo(Type moduleType) : this(moduleType, null) { }

        public ModuleInfo(Type moduleType, string moduleName) : this(moduleType, moduleName, InitializationMode.WhenAvailable) { }

        /// <summary>The name defaults to [Module(ModuleName)] or the type's name; [ModuleDependency] adds dependencies.</summary>
        public ModuleInfo(Type moduleType, string moduleName, InitializationMode initializationMode)
            : this(moduleName ?? moduleType.GetCustomAttribute<ModuleAttribute>()?.ModuleName ?? moduleType.Name,
                moduleType.AssemblyQualifiedName,
                moduleType.GetCustomAttributes<ModuleDependencyAttribute>().Select(a => a.ModuleName).ToArray())
        {
            if (!typeof(IModule).IsAssignableFrom(moduleType))
                throw new ArgumentException($"{moduleType.Name} is no IModule.", nameof(moduleType));
            InitializationMode = moduleType.GetCustomAttribute<ModuleAttribute>()?.OnDemand == true ? InitializationMode.OnDemand : initializationMode;
        }

        public Collection<string> DependsOn { get; set; }
        public InitializationMode InitializationMode { get; set; }
        public string ModuleName { get; set; }
        public string ModuleType { get; set; }
        public string Ref { get; set; }
        public ModuleState State { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<IModuleInfo> Modules { get; }
        IEnumerable<IModuleInfo> GetDependentModules(IModuleInfo moduleInfo);
        IEnumerable<IModuleInfo> CompleteListWithDependencies(IEnumerable<IModuleInfo> modules);
        void Initialize();
        IModuleCatalog AddModule(IModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<IModuleInfo> _modules = new();
        private bool _initialized;

        public IEnumerable<IModuleInfo> Modules => _modules;

        public virtual IModuleCatalog AddModule(IModuleInfo moduleInfo)
        {
            if (moduleInfo == null) throw new ArgumentNullException(nameof(moduleInfo));
            _modules.Add(moduleInfo);
            return this;
        }

        public ModuleCatalog AddModule(Type moduleType, params string[] dependsOn) => AddModule(moduleType, InitializationMode.WhenAvailable, dependsOn);

        public ModuleCatalog AddModule(Type moduleType, InitializationMode initializationMode, params string[] dependsOn)
        {
            var info = new ModuleInfo(moduleType, null, initializationMode);
            foreach (var dependency in dependsOn ?? Array.Empty<string>())
                if (!info.DependsOn.Contains(dependency)) info.DependsOn.Add(dependency);
            AddModule(info);
            return this;
        }

        public ModuleCatalog AddModule(string moduleName, string moduleType, params string[] dependsOn)
        {
            AddModule(new ModuleInfo(moduleName, moduleType, dependsOn));
            return this;
        }

        /// <summary>Loads the catalog's own source (none here) and checks names and dependencies.</summary>
        public virtual void Initialize()
        {
            if (_initialized) return;
            InnerLoad();
            Validate();
            _initialized = true;
        }

        protected virtual void InnerLoad() { }

        public IEnumerable<IModuleInfo> GetDependentModules(IModuleInfo moduleInfo) =>
            moduleInfo.DependsOn.Select(name => _modules.FirstOrDefault(m => m.ModuleName == name)
                                                ?? throw new InvalidOperationException($"Module '{moduleInfo.ModuleName}' depends on the unknown module '{name}'."));

        /// <summary>The modules with all their dependencies, each after the modules it depends on.</summary>
        public IEnumerable<IModuleInfo> CompleteListWithDependencies(IEnumerable<IModuleInfo> modules)
        {
            var ordered = new List<IModuleInfo>();
            var visiting = new HashSet<IModuleInfo>();
            foreach (var module in modules) Visit(module, ordered, visiting);
            return ordered;
        }

        private void Visit(IModuleInfo module, List<IModuleInfo> ordered, HashSet<IModuleInfo> visiting)
        {
            if (ordered.Contains(module)) return;
            // Prism reports a dependency cycle with its CyclicDependencyFoundException; this stub
            // throws InvalidOperationException instead.
            if (!visiting.Add(module))
                throw new InvalidOperationException($"Module '{module.ModuleName}' depends on itself through its dependencies.");
            foreach (var dependency in GetDependentModules(module)) Visit(dependency, ordered, visiting);
            visiting.Remove(module);
            ordered.Add(module);
        }

        /// <summary>
        /// Prism's catalog also rejects a module that starts when available but depends on an
        /// on-demand module; this stub has no such check, so Run initializes that on-demand
        /// dependency along with it, because CompleteListWithDependencies pulls every dependency
        /// into the list.
        /// </summary>
        protected virtual void Validate()
        {
            var duplicate = _modules.GroupBy(m => m.ModuleName).FirstOrDefault(g => g.Count() > 1);
            // Prism throws its DuplicateModuleException for a repeated module name; this stub
            // throws InvalidOperationException.
            if (duplicate != null) throw new InvalidOperationException($"The module '{duplicate.Key}' is in the catalog twice.");
            CompleteListWithDependencies(_modules);
        }
    }

    /// <summary>
    /// A catalog that Prism fills from the modules section of the application's configuration file; no such
    /// section exists here, so it holds the modules added in code.
    /// </summary>
    public class ConfigurationModuleCatalog : ModuleCatalog
    {
    }

    public static class ModuleCatalogExtensions
    {
        public static IModuleCatalog AddModule<T>(this IModuleCatalog catalog, InitializationMode mode = InitializationMode.WhenAvailable) where T : IModule =>
            catalog.AddModule(new ModuleInfo(typeof(T), null, mode));

        public static IModuleCatalog AddModule<T>(this IModuleCatalog catalog, string name, InitializationMode mode = InitializationMode.WhenAvailable) where T : IModule =>
            catalog.AddModule(new ModuleInfo(typeof(T), name, mode));
    }

    public interface IModuleInitializer
    {
        void Initialize(IModuleInfo moduleInfo);
    }

    /// <summary>Makes a module through the container, then calls RegisterTypes and OnInitialized.</summary>
    public class ModuleInitializer : IModuleInitializer
    {
        private readonly IContainerExtension _container;

        public ModuleInitializer(IContainerExtension container) => _container = container;

        /// <summary>
        /// Prism wraps a failure while making or initializing a module in a
        /// ModuleInitializeException; this stub lets the exception through. The module's State then
        /// stays NotStarted if Type.GetType throws, or Initializing if a later step throws.
        /// </summary>
        public void Initialize(IModuleInfo moduleInfo)
        {
            var type = Type.GetType(moduleInfo.ModuleType, throwOnError: true);
            moduleInfo.State = ModuleState.Initializing;
            var module = (IModule)_container.Resolve(type);
            module.RegisterTypes(_container);
            module.OnInitialized(_container);
            moduleInfo.State = ModuleState.Initialized;
        }
    }

    /// <summary>
    /// Prism's module manager also raises LoadModuleCompleted and download-progress events; this
    /// stub's contract has no events.
    /// </summary>
    public interface IModuleManager
    {
        IEnumerable<IModuleInfo> Modules { get; }
        void Run();
        void LoadModule(string moduleName);
    }

    public class ModuleManager : IModuleManager
    {
        private readonly IModuleInitializer _initializer;
        private readonly IModuleCatalog _catalog;

        public ModuleManager(IModuleInitializer moduleInitializer, IModuleCatalog moduleCatalog)
        {
            _initializer = moduleInitializer;
            _catalog = moduleCatalog;
        }

        public IEnumerable<IModuleInfo> Modules => _catalog.Modules;

        /// <summary>Initializes every module that is available at once (not on demand).</summary>
        public void Run()
        {
            _catalog.Initialize();
            Load(_catalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable));
        }

        public void LoadModule(string moduleName)
        {
            // Prism throws its ModuleNotFoundException for an unknown name; this stub throws
            // InvalidOperationException.
            var module = _catalog.Modules.FirstOrDefault(m => m.ModuleName == moduleName)
                         ?? throw new InvalidOperationException($"The catalog holds no module named '{moduleName}'.");
            Load(new[] { module });
        }

        private void Load(IEnumerable<IModuleInfo> modules)
        {
            foreach (var module in _catalog.CompleteListWithDependencies(modules))
                if (module.State == ModuleState.NotStarted) _initializer.Initialize(module);
        }
    }
}
