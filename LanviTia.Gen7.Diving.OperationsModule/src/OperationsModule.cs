/*
 * Prism module that makes OperationsView, backed by OperationsViewModel, available for region
 * navigation, and does no further work once it is initialized.
 */
using System.Windows;
using LanviTia.Gen7.Diving.OperationsModule.Views;
using LanviTia.Gen7.Diving.OperationsModule.ViewModels;
using Prism.Ioc;
using Prism.Modularity;

namespace LanviTia.Gen7.Diving.OperationsModule
{
    public class OperationsModule : IModule
    {

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Navigation requests must use this exact key string to reach the view.
            containerRegistry.RegisterForNavigation<OperationsView, OperationsViewModel>("OperationsView");
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
