/*
 * Prism module that registers the run-event view and its view model for navigation under the key
 * "RunEventView". Initialization does nothing.
 */
using Prism.Ioc;
using Prism.Modularity;
using LanviTia.Gen7.Diving.RunEventModule.Views;
using LanviTia.Gen7.Diving.RunEventModule.ViewModels;
#pragma warning disable IDE0130
namespace LanviTia.Gen7.Diving.RunEventModule;
#pragma warning restore IDE0130
public class RunEventModule : IModule
{
    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.RegisterForNavigation<RunEventView, RunEventViewModel>("RunEventView");
    }

    public void OnInitialized(IContainerProvider containerProvider)
    {
        
    }
}
