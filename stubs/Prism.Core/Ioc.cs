// Stand-in for Prism.Ioc, Prism.Modularity and Prism.Unity (Prism.Core and Prism.Unity, not served): the
// container abstraction and module contract, handed on to the served Unity container.
using Unity;
using Unity.Lifetime;
using Unity.Resolution;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterInstance(Type type, object instance, string name);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry RegisterSingleton(Type from, Type to, string name);
        IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factoryMethod);
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry Register(Type from, Type to, string name);
        IContainerRegistry Register(Type type, Func<IContainerProvider, object> factoryMethod);
        IContainerRegistry RegisterScoped(Type from, Type to);
        IContainerRegistry RegisterScoped(Type type, Func<IContainerProvider, object> factoryMethod);
        bool IsRegistered(Type type);
        bool IsRegistered(Type type, string name);
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);
        object Resolve(Type type, params (Type Type, object Instance)[] parameters);
        object Resolve(Type type, string name);
        object Resolve(Type type, string name, params (Type Type, object Instance)[] parameters);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
        void FinalizeExtension();
    }

    public interface IContainerExtension<out TContainer> : IContainerExtension
    {
        TContainer Instance { get; }
    }

    /// <summary>Thrown when the container cannot make a type.</summary>
    public class ContainerResolutionException : Exception
    {
        public ContainerResolutionException(Type serviceType, string serviceName, Exception innerException)
            : base($"An error occurred while resolving the type '{serviceType?.FullName}'" + (serviceName == null ? "." : $" named '{serviceName}'."), innerException)
        {
            ServiceType = serviceType;
            ServiceName = serviceName;
        }

        public Type ServiceType { get; }

        public string ServiceName { get; }
    }

    public static class ContainerLocator
    {
        private static Lazy<IContainerExtension> _lazyContainer;
        private static IContainerExtension _current;

        public static IContainerExtension Current => _current ??= _lazyContainer?.Value;
        public static IContainerProvider Container => Current;

        public static void SetContainerExtension(Func<IContainerExtension> factory) => _lazyContainer = new Lazy<IContainerExtension>(factory);

        public static void ResetContainer()
        {
            _current = null;
            _lazyContainer = null;
        }
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry r, TInterface instance) => r.RegisterInstance(typeof(TInterface), instance);
        public static IContainerRegistry RegisterInstance<TInterface>(this IContainerRegistry r, TInterface instance, string name) => r.RegisterInstance(typeof(TInterface), instance, name);
        public static IContainerRegistry RegisterSingleton(this IContainerRegistry r, Type type) => r.RegisterSingleton(type, type);
        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry r) => r.RegisterSingleton(typeof(T), typeof(T));
        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry r) where TTo : TFrom => r.RegisterSingleton(typeof(TFrom), typeof(TTo));
        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry r, string name) where TTo : TFrom => r.RegisterSingleton(typeof(TFrom), typeof(TTo), name);
        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry r, Func<IContainerProvider, object> factoryMethod) => r.RegisterSingleton(typeof(T), factoryMethod);
        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry r, Func<object> factoryMethod) => r.RegisterSingleton(typeof(T), _ => factoryMethod());
        public static IContainerRegistry Register(this IContainerRegistry r, Type type) => r.Register(type, type);
        public static IContainerRegistry Register<T>(this IContainerRegistry r) => r.Register(typeof(T), typeof(T));
        public static IContainerRegistry Register<T>(this IContainerRegistry r, string name) => r.Register(typeof(T), typeof(T), name);
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry r) where TTo : TFrom => r.Register(typeof(TFrom), typeof(TTo));
        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry r, string name) where TTo : TFrom => r.Register(typeof(TFrom), typeof(TTo), name);
        public static IContainerRegistry Register<T>(this IContainerRegistry r, Func<IContainerProvider, object> factoryMethod) => r.Register(typeof(T), factoryMethod);
        public static IContainerRegistry Register<T>(this IContainerRegistry r, Func<object> factoryMethod) => r.Register(typeof(T), _ => factoryMethod());
        public static IContainerRegistry RegisterScoped<T>(this IContainerRegistry r) => r.RegisterScoped(typeof(T), typeof(T));
        public static IContainerRegistry RegisterScoped<TFrom, TTo>(this IContainerRegistry r) where TTo : TFrom => r.RegisterScoped(typeof(TFrom), typeof(TTo));
        public static IContainerRegistry RegisterScoped<T>(this IContainerRegistry r, Func<IContainerProvider, object> factoryMethod) => r.RegisterScoped(typeof(T), factoryMethod);
        public static bool IsRegistered<T>(this IContainerRegistry r) => r.IsRegistered(typeof(T));
        public static bool IsRegistered<T>(this IContainerRegistry r, string name) => r.IsRegistered(typeof(T), name);
    }

    public static class IContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider p) => (T)p.Resolve(typeof(T));
        public static T Resolve<T>(this IContainerProvider p, string name) => (T)p.Resolve(typeof(T), name);
        public static T Resolve<T>(this IContainerProvider p, params (Type Type, object Instance)[] parameters) => (T)p.Resolve(typeof(T), parameters);
        public static T Resolve<T>(this IContainerProvider p, string name, params (Type Type, object Instance)[] parameters) => (T)p.Resolve(typeof(T), name, parameters);
        public static bool IsRegistered<T>(this IContainerProvider p) => p is IContainerRegistry r && r.IsRegistered(typeof(T));
        public static bool IsRegistered<T>(this IContainerProvider p, string name) => p is IContainerRegistry r && r.IsRegistered(typeof(T), name);
        // The container extension is both registry and provider; this overload keeps its calls unambiguous.
        public static bool IsRegistered<T>(this IContainerExtension e, string name) => e.IsRegistered(typeof(T), name);
    }
}

namespace Prism.Unity
{
    using Prism.Ioc;

    /// <summary>The Prism container abstraction over a Unity container.</summary>
    public class UnityContainerExtension : IContainerExtension<IUnityContainer>
    {
        public UnityContainerExtension() : this(new UnityContainer()) { }

        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
            Instance.RegisterInstance<IContainerExtension>(this);
            Instance.RegisterInstance<IContainerProvider>(this);
            Instance.RegisterInstance<IContainerRegistry>(this);
        }

        public IUnityContainer Instance { get; }

        public void FinalizeExtension() { }

        public IContainerRegistry RegisterInstance(Type type, object instance) => RegisterInstance(type, instance, null);

        public IContainerRegistry RegisterInstance(Type type, object instance, string name)
        {
            Instance.RegisterInstance(type, name, instance, new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to) => RegisterSingleton(from, to, null);

        public IContainerRegistry RegisterSingleton(Type from, Type to, string name)
        {
            Instance.RegisterType(from, to, name, new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factoryMethod)
        {
            Instance.RegisterFactory(type, null, c => factoryMethod(c.Resolve<IContainerProvider>()), new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry Register(Type from, Type to) => Register(from, to, null);

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            Instance.RegisterType(from, to, name, new TransientLifetimeManager());
            return this;
        }

        public IContainerRegistry Register(Type type, Func<IContainerProvider, object> factoryMethod)
        {
            Instance.RegisterFactory(type, null, c => factoryMethod(c.Resolve<IContainerProvider>()), new TransientLifetimeManager());
            return this;
        }

        public IContainerRegistry RegisterScoped(Type from, Type to)
        {
            Instance.RegisterType(from, to, null, new HierarchicalLifetimeManager());
            return this;
        }

        public IContainerRegistry RegisterScoped(Type type, Func<IContainerProvider, object> factoryMethod)
        {
            Instance.RegisterFactory(type, null, c => factoryMethod(c.Resolve<IContainerProvider>()), new HierarchicalLifetimeManager());
            return this;
        }

        public bool IsRegistered(Type type) => Instance.IsRegistered(type);
        public bool IsRegistered(Type type, string name) => Instance.IsRegistered(type, name);

        public object Resolve(Type type) => Resolve(type, (string)null);
        public object Resolve(Type type, string name) => Resolve(type, name, Array.Empty<(Type, object)>());
        public object Resolve(Type type, params (Type Type, object Instance)[] parameters) => Resolve(type, null, parameters);

        /// <summary>A failure of Unity comes out as a ContainerResolutionException, as in Prism.</summary>
        public object Resolve(Type type, string name, params (Type Type, object Instance)[] parameters)
        {
            var overrides = parameters.Select(p => (ResolverOverride)new DependencyOverride(p.Type, p.Instance)).ToArray();
            // Only Unity's ResolutionFailedException becomes a ContainerResolutionException here,
            // and any other exception passes through as it is; Prism wraps every exception.
            try
            {
                return Instance.Resolve(type, name, overrides);
            }
            catch (ResolutionFailedException e)
            {
                throw new ContainerResolutionException(type, name, e);
            }
        }
    }

    public static class PrismIocExtensions
    {
        public static IUnityContainer GetContainer(this IContainerProvider containerProvider) => ((IContainerExtension<IUnityContainer>)containerProvider).Instance;
        public static IUnityContainer GetContainer(this IContainerRegistry containerRegistry) => ((IContainerExtension<IUnityContainer>)containerRegistry).Instance;
    }
}

namespace Prism.Modularity
{
    using Prism.Ioc;

    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
        void OnInitialized(IContainerProvider containerProvider);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName) => ModuleName = moduleName;
        public string ModuleName { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
        public bool OnDemand { get; set; }
    }
}
