/*
 * Prism module that pairs the main views with their view models for region navigation and
 * registers the message handlers as container singletons; its initialization hook does nothing.
 * App.CreateModuleCatalog adds this module, and App.OnInitialized then navigates "MainRegion" to
 * "MainView", which only works because of the registration made here.
 */
using LanviTia.Gen7.Swimming.PaceClockCommon.Controllers;
using LanviTia.Gen7.Swimming.PaceClockW32.Views;
using LanviTia.Gen7.Swimming.PaceClockW32.ViewModels;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.PaceClockW32.EventControlMessageHandlers;
using LanviTia.Gen7.Swimming.PaceClockW32.WorkoutMessageHandlers;
using Prism.Ioc;
using Microsoft.Extensions.DependencyInjection;

using Prism.Modularity;
using Microsoft.Extensions.Configuration;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule;

/// <summary>
/// Main module initializer.
/// </summary>
public class MainModule : IModule
{

    /// <summary>
    /// Registers the types.
    /// </summary>
    /// <param name="containerRegistry">The container registry.</param>
    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
        // RegisterForNavigation lets a navigation request by the view's name, such as "MainView",
        // resolve the view together with its view model.
        containerRegistry.RegisterForNavigation<MainView, MainViewModel>();
        containerRegistry.RegisterForNavigation<MainToolBar, MainToolBarViewModel>();
        containerRegistry.RegisterForNavigation<ChangeWorkoutView, ChangeWorkoutViewModel>();
        containerRegistry.RegisterForNavigation<AddChangeWorkoutEventsView, AddChangeWorkoutEventsViewModel>();
        // As singletons, each handler type resolves to one shared instance for the container's
        // lifetime; the returned registry exists only for call chaining, as in App.RegisterTypes,
        // so it is discarded here.
        _ = containerRegistry.RegisterSingleton<SwimStrokeControlMessageHandler>();
        _ = containerRegistry.RegisterSingleton<TabUpdateMessageHandler>();
        _ = containerRegistry.RegisterSingleton<SpecialEventMessageHandler>();
        _ = containerRegistry.RegisterSingleton<StartGarbageTimeMessageHandler>();
        _ = containerRegistry.RegisterSingleton<BackwardsStartContinueMessageHandler>();
        _ = containerRegistry.RegisterSingleton<RelayMessageHandler>();
        _ = containerRegistry.RegisterSingleton<StopGarbageTimeMessageHandler>();
        _ = containerRegistry.RegisterSingleton<ClockFreezeMessageHandler>();
        _ = containerRegistry.RegisterSingleton<NextHeatMessageHandler>();
        _ = containerRegistry.RegisterSingleton<ContinuousGroupEventMessageHandler>();
        _ = containerRegistry.RegisterSingleton<ChangeWorkoutMessageHandler>();
        _ = containerRegistry.RegisterSingleton<RepeatTimesMessageHandler>();
    }

    /// <summary>
    /// Called when initialized.
    /// </summary>
    /// <param name="containerProvider">The container provider.</param>
    public void OnInitialized(IContainerProvider containerProvider)
    {
    }
}
