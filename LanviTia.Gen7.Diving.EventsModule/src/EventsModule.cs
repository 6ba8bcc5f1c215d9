/*
 * Prism module that registers EventsView with EventsViewModel for region navigation; its
 * initialization step does nothing further.
 */
using LanviTia.Gen7.Diving.EventsModule.Views;
using LanviTia.Gen7.Diving.EventsModule.ViewModels;

using Prism.Ioc;
using Prism.Modularity;

namespace LanviTia.Gen7.Diving.EventsModule;

public class EventsModule : IModule
{
  public void RegisterTypes(IContainerRegistry containerRegistry)
  {
    // By default Prism navigates to this view under its type name, "EventsView".
    containerRegistry.RegisterForNavigation<EventsView, EventsViewModel>();
  }

  public void OnInitialized(IContainerProvider containerProvider)
  {
  }
}
