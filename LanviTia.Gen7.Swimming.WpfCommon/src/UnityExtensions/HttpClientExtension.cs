/*
 * Lets a Unity container hand out HttpClient instances made by an IHttpClientFactory. Initialize
 * registers a resolve-delegate factory policy for HttpClient under the name "ALL", and registers
 * the injected factory itself as a singleton under the same name. GetResolver names each client
 * after the resolution context. GetResolverGeneric names it after the first generic argument of
 * the requested type, through a reflected CreateClient<T>.
 */
using System.Net.Http;
using System.Reflection;
using Unity;
using Unity.Builder;
using Unity.Extension;
using Unity.Policy;
using Unity.Resolution;

namespace LanviTia.Gen7.Swimming.WpfCommon.UnityExtensions;

public class HttpClientExtension : UnityContainerExtension
{
    [InjectionConstructor]
    public HttpClientExtension(IHttpClientFactory factory)
    {
        HttpClientFactory = factory;
    }

    public IHttpClientFactory HttpClientFactory { get; }

    private static object CreateClient<TElement>(IHttpClientFactory factory)
    {
        return factory.CreateClient(typeof(TElement).Name);
    }

    public ResolveDelegate<BuilderContext> GetResolver(ref BuilderContext context)
    {
        // The client name falls back in order: declaring type name, then registration name, then
        // "ALL" when both are null.
        return (ref BuilderContext c) =>
                    HttpClientFactory.CreateClient(c.DeclaringType?.Name ?? c.Name ?? "ALL");
    }

    public ResolveDelegate<BuilderContext> GetResolverGeneric(ref BuilderContext context)
    {
        // The first generic argument picks the client name; for example, a request for Foo<Bar>
        // yields the client named "Bar".
        var constructabletType = context.Type.GetTypeInfo().GenericTypeArguments[0];
        // The generic method is closed and bound to a typed delegate once per resolver, so each
        // resolution is a direct delegate call rather than a reflection invoke.
        var buildMethod = (GenericHttpClientFactory)CreateHttpClientMethod.MakeGenericMethod(constructabletType)
                                                                           .CreateDelegate(typeof(GenericHttpClientFactory));
        return (ref BuilderContext c) =>
        {
            // The new client is stored in Existing as well as returned.
            c.Existing = buildMethod(HttpClientFactory);
            return c.Existing;
        };
    }

    protected override void Initialize()
    {
        Context.Policies.Set(typeof(HttpClient), "ALL", typeof(ResolveDelegateFactory), new ResolveDelegateFactory(GetResolver));

        // The registration returns the factory passed to the constructor.
        Container.RegisterFactory(typeof(IHttpClientFactory), "ALL", (c, t, n) => HttpClientFactory, FactoryLifetime.Singleton);
    }

    private delegate object GenericHttpClientFactory(IHttpClientFactory factory);

    /// <summary>
    /// Looked up once at type initialization; GetDeclaredMethod also finds the private static
    /// CreateClient.
    /// </summary>
    private static readonly MethodInfo CreateHttpClientMethod
        = typeof(HttpClientExtension).GetTypeInfo().GetDeclaredMethod(nameof(CreateClient));

}
