using AutoMapper;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.Common.Extensions
{
    public static class ContainerRegistryExtensions
    {
        /// <summary>
        /// Registers one IMapper (and its configuration) built from the given profiles, as
        /// singletons.
        /// </summary>
        public static IContainerRegistry AddAutoMapper(this IContainerRegistry containerRegistry, params Profile[] profiles)
        {
            var configuration = new MapperConfiguration(cfg => cfg.AddProfiles(profiles));
            containerRegistry.RegisterInstance<IConfigurationProvider>(configuration);
            containerRegistry.RegisterInstance<IMapper>(configuration.CreateMapper());
            return containerRegistry;
        }
    }
}
