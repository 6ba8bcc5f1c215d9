/*
 * A Prism module that registers MeetsView with MeetsViewModel for navigation under the view's
 * class name, and once initialized navigates MainRegion to that view.
 */
using Prism.Ioc;
using Prism.Modularity;

using LanviTia.Gen7.Diving.MeetsModule.ViewModels;
using LanviTia.Gen7.Diving.MeetsModule.Views;

namespace LanviTia.Gen7.Diving.MeetsModule;

public class MeetsModule : IModule
{
  public void RegisterTypes(IContainerRegistry containerRegistry)
  {
    containerRegistry.RegisterForNavigation<MeetsView, MeetsViewModel>(nameof(MeetsView));
  }

  public void OnInitialized(IContainerProvider containerProvider)
  {
    containerProvider.Resolve<Prism.Regions.IRegionManager>().RequestNavigate("MainRegion", nameof(MeetsView));
  }
}
