/*
 * Navigation-aware view model for the settings area. Each arrival shows the settings toolbar,
 * loads view settings, fetches swimming settings from the current timer connection and passes them
 * to the command service, then announces that settings are active again. Leaving saves view
 * settings. A UI-thread subscription keeps the last active help context of a settings view, and
 * each arrival publishes that context again.
 */
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.PubSubEvents;
using LanviTia.Gen7.Swimming.PaceClockW32.Services;
using LanviTia.WpfHelpers;
using LanviTia.WpfHelpOverlay;
using Prism;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Security.Principal;
using System.Windows;

namespace LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.ViewModels;

public partial class SettingsViewModel : ModelBase, INavigationAware
{
	private readonly CommandService _commandService;
	private readonly IEventAggregator _eventAggregator;
	private readonly ITimerClientManager _timerClientManager;

	private HelpDictionary? _lastHelpContext;
	private string? _lastHelpViewName;

	private string _name;

	private SwimmingSettings _settings;

	public SettingsViewModel(ITimerClientManager timerClientManager,
		IEventAggregator eventAggregator,
		CommandService commandService)
	{
		_timerClientManager = timerClientManager;
		_eventAggregator = eventAggregator;
		_commandService = commandService;

		Name = "Settings View";

		// ThreadOption.UIThread delivers help changes on the UI thread, whichever thread publishes
		// them.
		_eventAggregator.GetEvent<HelpContextChangedEvent>().Subscribe(HelpContextChanged, ThreadOption.UIThread);
	}

	public string Name
	{
		get => _name;
		set => SetProperty(ref _name, value);
	}

	/// <summary>
	/// Resolved on each access, so it always uses whichever connection is current at that moment.
	/// </summary>
	private IPaceClockTimerClient PaceClockTimerClient => _timerClientManager.GetCurrentConnection<IPaceClockTimerClient>();


	/// <summary>
	/// Returning true makes Prism reuse this instance for every navigation, so the remembered help
	/// context survives between visits.
	/// </summary>
	public bool IsNavigationTarget(NavigationContext navigationContext)
	{
		return true;
	}

	public void OnNavigatedFrom(NavigationContext navigationContext)
	{
		SaveViewSettings(navigationContext);
	}

	public async void OnNavigatedTo(NavigationContext navigationContext)
	{
		ContainerLocator.Current.Resolve<IRegionManager>().RequestNavigate("ToolBarRegion",
			new Uri("SettingsToolBar", UriKind.Relative), navigationContext.Parameters);

		LoadViewSettings();

		_settings = await PaceClockTimerClient.GetSwimmingSettingsAsync(Array.Empty<string>());

		// Settings are loaded after the fetch completes; since this method is async void,
		// navigation does not wait for it.
		_commandService.LoadSettingsCommand.Execute(_settings);

		_eventAggregator.GetEvent<SettingsExitedEvent>().Publish(false);

		// Replays the help context recorded on an earlier visit; this handler receives the event
		// too and simply records the same values again.
		if (_lastHelpContext is not null)
		{
			_eventAggregator.GetEvent<HelpContextChangedEvent>().Publish(new HelpContextChangedEventArgs(true,
				_lastHelpContext, _lastHelpViewName));
		}
	}

	private void HelpContextChanged(HelpContextChangedEventArgs obj)
	{
		// Only active contexts from views whose name contains Settings, case-sensitive, are kept.
		// Example: SettingsGeneralView is recorded, MainView is ignored.
		if (!obj.IsActive || !obj.ViewName.Contains("Settings"))
			return;

		_lastHelpContext = obj.HelpDictionary;
		_lastHelpViewName = obj.ViewName;
	}
}
