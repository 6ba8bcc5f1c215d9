/*
 * Prism module that registers three views with their view models for region navigation;
 * OnInitialized does nothing, so the module only adds these registrations.
 */
using LanviTia.Gen7.Swimming.PaceClockW32.MainModule.Views;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Prism.Modularity;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule
{
    public class MainModule : IModule
    {
        #region IModule Members

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<Views.MainView, ViewModels.MainViewModel>("MainView");
            containerRegistry.RegisterForNavigation<Views.MainToolBar, ViewModels.MainToolBarViewModel>("MainToolBar");
            // QuickOptionsView is registered under the key MainQuickOptionsView, not its class
            // name, so navigation requests must use that key.
            containerRegistry.RegisterForNavigation<QuickOptionsView, ViewModels.QuickOptionsViewModel>("MainQuickOptionsView");
        }

        #endregion
    }
}
