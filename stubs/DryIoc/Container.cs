// Stand-in for DryIoc (not served): the registrations (UseInstance, Register with a factory method chosen per
// request) and resolutions (ResolveMany) this product makes, carried out on a Unity container.
using System.Reflection;
using Unity;
using Unity.Lifetime;

namespace DryIoc
{
    public interface IResolver
    {
        object Resolve(Type serviceType, object serviceKey = null);
        IEnumerable<object> ResolveMany(Type serviceType);
    }

    public interface IRegistrator
    {
        void Register(Type serviceType, Type implementationType, IReuse reuse, Made made, object serviceKey);
        void UseInstance(Type serviceType, object instance, object serviceKey);
    }

    public interface IContainer : IResolver, IRegistrator
    {
    }

    public interface IReuse
    {
    }

    public static class Reuse
    {
        public static readonly IReuse Transient = new Kind();
        public static readonly IReuse Singleton = new Kind();

        private sealed class Kind : IReuse
        {
        }
    }

    /// <summary>What is being resolved: the service type, its implementation, and the request it serves.</summary>
    public sealed class Request
    {
        public Request(Type serviceType, Type implementationType, Request parent)
        {
            ServiceType = serviceType;
            ImplementationType = implementationType;
            Parent = parent;
        }

        public Type ServiceType { get; }
        public Type ImplementationType { get; }
        public Request Parent { get; }
    }

    /// <summary>How a service is made: by a method or constructor chosen for each request.</summary>
    public sealed class Made
    {
        private Made(Func<Request, MethodBase> factoryMethod) => FactoryMethod = factoryMethod;

        public Func<Request, MethodBase> FactoryMethod { get; }

        public static Made Of(Func<Request, MethodBase> getMethodOrNull) => new(getMethodOrNull);
    }

    public static class Registrator
    {
        public static void Register(this IRegistrator registrator, Type serviceAndMayBeImplementationType, IReuse reuse = null, Made made = null, object serviceKey = null) =>
            registrator.Register(serviceAndMayBeImplementationType, serviceAndMayBeImplementationType, reuse, made, serviceKey);

        public static void Register<TService, TImplementation>(this IRegistrator registrator, IReuse reuse = null, Made made = null, object serviceKey = null)
            where TImplementation : TService =>
            registrator.Register(typeof(TService), typeof(TImplementation), reuse, made, serviceKey);

        public static void UseInstance<TService>(this IRegistrator registrator, TService instance, object serviceKey = null) =>
            registrator.UseInstance(typeof(TService), instance, serviceKey);
    }

    public static class Resolver
    {
        public static TService Resolve<TService>(this IResolver resolver, object serviceKey = null) => (TService)resolver.Resolve(typeof(TService), serviceKey);

        public static IEnumerable<TService> ResolveMany<TService>(this IResolver resolver) => resolver.ResolveMany(typeof(TService)).Cast<TService>();
    }

    /// <summary>
    /// The DryIoc calls carried out on a Unity container. A service key becomes a Unity registration name.
    /// Unity does not say who asks for a service, so a factory method is chosen for a request whose parent is
    /// taken to be the service's type argument (ILogger&lt;T&gt; is taken as asked by T).
    /// </summary>
    public sealed class UnityContainerAdapter : IContainer
    {
        public UnityContainerAdapter(IUnityContainer unityContainer) => UnityContainer = unityContainer;

        public IUnityContainer UnityContainer { get; }

        public object Resolve(Type serviceType, object serviceKey = null) => UnityContainer.Resolve(serviceType, serviceKey?.ToString());

        /// <summary>The default registration (if any) and every keyed one.</summary>
        public IEnumerable<object> ResolveMany(Type serviceType)
        {
            var all = new List<object>();
            if (UnityContainer.IsRegistered(serviceType)) all.Add(UnityContainer.Resolve(serviceType));
            all.AddRange(UnityContainer.ResolveAll(serviceType));
            return all;
        }

        public void UseInstance(Type serviceType, object instance, object serviceKey) =>
            UnityContainer.RegisterInstance(serviceType, serviceKey?.ToString(), instance, new ContainerControlledLifetimeManager());

        public void Register(Type serviceType, Type implementationType, IReuse reuse, Made made, object serviceKey)
        {
            var name = serviceKey?.ToString();
            if (made?.FactoryMethod == null)
            {
                UnityContainer.RegisterType(serviceType, implementationType, name, reuse == Reuse.Singleton ? new ContainerControlledLifetimeManager() : new TransientLifetimeManager());
                return;
            }
            UnityContainer.RegisterFactory(serviceType, name, (container, requested, _) => Make(made, requested),
                reuse == Reuse.Singleton ? new ContainerControlledLifetimeManager() : new TransientLifetimeManager());
        }

        private object Make(Made made, Type requested)
        {
            var parentType = requested.IsGenericType ? requested.GetGenericArguments()[0] : null;
            var request = new Request(requested, requested, parentType == null ? null : new Request(parentType, parentType, null));
            var method = made.FactoryMethod(request) ?? throw new InvalidOperationException($"No factory method for {requested.Name}.");
            var arguments = method.GetParameters().Select(p => UnityContainer.Resolve(p.ParameterType, (string)null)).ToArray();
            return method switch
            {
                ConstructorInfo constructor => constructor.Invoke(arguments),
                _ when method.IsStatic => method.Invoke(null, arguments),
                _ => method.Invoke(UnityContainer.Resolve(method.DeclaringType, (string)null), arguments)
            };
        }
    }
}
