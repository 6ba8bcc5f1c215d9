using LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.Views;
using LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.ViewModels;
using Prism.Modularity;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule;

/// <summary>
/// Settings module initializer.
/// </summary>
public class SettingsModule : IModule
{

    #region IModule Members

    /// <summary>
    /// Registers the types.
    /// </summary>
    /// <param name="containerRegistry">The container registry.</param>
    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        // Registered under the type names, so "SettingsView" and "SettingsToolBar" are the names
        // to navigate to; each is paired with its view model.
        containerRegistry.RegisterForNavigation<SettingsView, SettingsViewModel>();
        containerRegistry.RegisterForNavigation<SettingsToolBar, SettingsToolBarViewModel>();
    }

    /// <summary>
    /// Called when initialized.
    /// </summary>
    /// <param name="containerProvider">The container provider.</param>
    public void OnInitialized(IContainerProvider containerProvider)
    {
    }

    #endregion
}
