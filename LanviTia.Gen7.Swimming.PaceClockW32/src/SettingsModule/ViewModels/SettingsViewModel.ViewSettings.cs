using System;
using System.Collections.Generic;
using System.Globalization;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Prism.Regions;

namespace LanviTia.Gen7.Swimming.PaceClockW32.SettingsModule.ViewModels;

/// <summary>
/// The values SettingsView shows: the program's language and animations (the client settings) and
/// the timer's log level (the connected timer's server information). They are read when the view
/// is shown and kept only when it is left with "save" set (SettingsToolBar).
/// </summary>
public partial class SettingsViewModel
{
	private bool _enableAnimations;
	private int _language;
	private LogLevel _logLevel;
	private bool _loadedEnableAnimations;
	private int _loadedLanguage;
	private LogLevel? _loadedLogLevel;

	/// <summary>
	/// Gets or sets the program's language as a culture identifier (LCID).
	/// </summary>
	public int Language
	{
		get => _language;
		set => SetProperty(ref _language, value);
	}

	public bool EnableAnimations
	{
		get => _enableAnimations;
		set => SetProperty(ref _enableAnimations, value);
	}

	/// <summary>
	/// Gets the names of the levels the timer's log can be set to.
	/// </summary>
	public IReadOnlyList<string> LogLevels { get; } = Enum.GetNames<LogLevel>();

	/// <summary>
	/// Gets or sets the timer's log level.
	/// </summary>
	public LogLevel LogLevel
	{
		get => _logLevel;
		set => SetProperty(ref _logLevel, value);
	}

	private void LoadViewSettings()
	{
		ClientSettings clientSettings = ClientSettings.Instance;
		_loadedLanguage = string.IsNullOrEmpty(clientSettings.Culture)
			? CultureInfo.CurrentUICulture.LCID
			: new CultureInfo(clientSettings.Culture).LCID;
		_loadedEnableAnimations = clientSettings.EnableAnimations;
		// A timer that reports no level does not let this client change it.
		_loadedLogLevel = PaceClockTimerClient?.ServerInfo?.LogLevel;

		Language = _loadedLanguage;
		EnableAnimations = _loadedEnableAnimations;
		LogLevel = _loadedLogLevel ?? LogLevel.Information;
	}

	/// <summary>
	/// Keeps the changed values when the settings are left with "save": a new language goes to
	/// the shell (which stores it and asks for a restart), animations are stored and announced,
	/// and a new log level is sent to the timer.
	/// </summary>
	private async void SaveViewSettings(NavigationContext navigationContext)
	{
		if (navigationContext.Parameters["save"] is not true)
		{
			return;
		}

		try
		{
			if (Language != _loadedLanguage)
			{
				_eventAggregator.GetEvent<LanguageSetEvent>().Publish(new CultureInfo(Language).Name);
			}

			if (EnableAnimations != _loadedEnableAnimations)
			{
				ClientSettings.Instance.EnableAnimations = EnableAnimations;
				ClientSettings.Instance.SaveSettings();
				_eventAggregator.GetEvent<SettingsChangedEvent>().Publish(nameof(EnableAnimations));
			}

			_commandService.SaveSettingsCommand.Execute(_settings);

			if (_loadedLogLevel.HasValue && LogLevel != _loadedLogLevel.Value)
			{
				await PaceClockTimerClient.SetTimerLogLevelAsync(new SetTimerLogFileLevelInfo(LogLevel));
			}
		}
		catch (Exception e)
		{
			// This view model has no logger of its own.
			ContainerLocator.Current.Resolve<ILogger<SettingsViewModel>>().LogErrorWithCallerName(e);
		}
	}
}
