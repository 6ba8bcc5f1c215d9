// Stand-in for Prism.DryIoc (not served): GetContainer() gives the DryIoc form of the container behind
// Prism's IContainerProvider/IContainerRegistry, which in this stand-in is the Unity container
// (the application is a Prism.Unity PrismApplication).
using DryIoc;
using Prism.Ioc;
using Unity;

namespace Prism.DryIoc
{
    public static class PrismIocExtensions
    {
        public static IContainer GetContainer(this IContainerProvider containerProvider) =>
            new UnityContainerAdapter(((IContainerExtension<IUnityContainer>)containerProvider).Instance);

        public static IContainer GetContainer(this IContainerRegistry containerRegistry) =>
            new UnityContainerAdapter(((IContainerExtension<IUnityContainer>)containerRegistry).Instance);
    }
}
