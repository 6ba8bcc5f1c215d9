/*
 * The abstract base for the main window's view model. It turns connection-state events into UI
 * reactions, fills the help database from merged resource dictionaries, and runs the start-up
 * consent flow. That flow goes from EulaCallback to PrivacyCallback, and then to the first server
 * selection, which is guarded by FirstTime. After a disconnect, server selection is reopened
 * through SelectServerAndConnectLogged. Derived classes supply navigation, text sizing, the help
 * resources and the work done after connecting, through DoPostConnectionActions.
 */
using LanviTia.AutomaticUpdates;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.Gen7.Swimming.WpfCommon.ViewModels;
using LanviTia.KeySequenceLibrary;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Helpers;
using LanviTia.WpfHelpOverlay;
using Exceptionless;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Wrap;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;

public abstract class MainViewModelBase : ModelBase, INavigationAware
{
	private readonly CommandServiceBase            _commandService;
	private readonly IFirmwareUpdateService        _firmwareUpdateService;
	private readonly ITimerClientManager           _timerClientManager;
	protected readonly IDialogService              DialogService;
	protected readonly IEventAggregator            EventAggregator;
	protected readonly ILogger<MainViewModelBase> Logger;
	private          DelegateCommand<int?>         _changeTextSizeCommand;
	private          ConnectionLostViewModel       _connectionLostViewModel;
	private          int                           _courseId;
	private          HelpDictionary                _helpDictionary;

	protected SubscriptionToken ClosePopupsEventSubscriptionToken;
	protected readonly Execute Execute = new();
	/// <summary>
	/// Cleared by the first confirmed PrivacyCallback, so the consent path starts server selection
	/// only once; the disconnect handler calls server selection on its own path.
	/// </summary>
	protected          bool    FirstTime = true;

	protected MainViewModelBase(ITimerClientManager      timerClientManager,
	                            IFirmwareUpdateService   firmwareUpdateService,
	                            IEventAggregator         eventAggregator,
	                            ILogger<MainViewModelBase> logger,
	                            IDialogService           dialogService,
	                            CommandServiceBase       commandService)
	{
		_timerClientManager    = timerClientManager;
		_firmwareUpdateService = firmwareUpdateService;
		EventAggregator        = eventAggregator;
		Logger                 = logger;
		DialogService          = dialogService;
		_commandService        = commandService;

		CourseId       = 1;
		HelpDictionary = new HelpDictionary();
		// Four subscriptions share one event, and each filter passes a single CommState. Handlers
		// run on the UI thread, and false keeps only a weak reference to this subscriber.
		EventAggregator.GetEvent<ConnectionStateChangedEvent>().Subscribe(OnConnectedEvent, ThreadOption.UIThread, false,
		                                                                  info => info.CommState == ServerCommState.Connected);
		EventAggregator.GetEvent<ConnectionStateChangedEvent>().Subscribe(OnReconnectedEvent, ThreadOption.UIThread, false,
		                                                                  info => info.CommState == ServerCommState.Reconnected);
		EventAggregator.GetEvent<ConnectionStateChangedEvent>().Subscribe(OnDisconnectedEvent, ThreadOption.UIThread, false,
		                                                                  info => info.CommState == ServerCommState.Disconnected);
		EventAggregator.GetEvent<ConnectionStateChangedEvent>().Subscribe(OnReconnectingEvent, ThreadOption.UIThread, false,
		                                                                  info => info.CommState == ServerCommState.Reconnecting);
		// Started without awaiting, so the constructor returns before the help database is
		// migrated and filled.
		_ = Task.Run(InitHelpDb);
	}

	/// <summary>
	/// Looked up on each access, so it follows whichever connection the manager currently holds.
	/// </summary>
	protected ITimerClient BaseTimerClient => _timerClientManager.GetCurrentConnection<ITimerClient>();

	public DelegateCommand<int?> ChangeTextSizeCommand => _changeTextSizeCommand ??= new DelegateCommand<int?>(ChangeTextSize);

	public int CourseId
	{
		get => _courseId;
		set => SetProperty(ref _courseId, value);
	}

	public HelpDictionary HelpDictionary
	{
		get => _helpDictionary;
		set => SetProperty(ref _helpDictionary, value);
	}

	public abstract bool IsNavigationTarget(NavigationContext navigationContext);

	public abstract void OnNavigatedFrom(NavigationContext navigationContext);

	public abstract void OnNavigatedTo(NavigationContext navigationContext);

	protected abstract void ChangeTextSize(int? obj);

	/// <summary>
	/// A confirmed EULA is saved first. If the privacy policy was already accepted, or diag mode is
	/// on, PrivacyCallback is called directly with a confirmed model and no dialog is shown.
	/// Declining either dialog shuts the application down.
	/// </summary>
	protected void EulaCallback(EulaViewModel obj)
	{
		if (obj.Confirmed)
		{
			ClientAskedQuestions.Instance.AcceptedEula = true;
			ClientAskedQuestions.Instance.SaveSettings();

			if (ClientAskedQuestions.Instance.AcceptedPrivacyPolicy || ClientSettings.Instance.IsDiagMode)
			{
				PrivacyCallback(new EulaViewModel { Confirmed = true });
			}
			else
			{
				DialogService.ShowDialogFromViewModel<EulaViewModel>(new EulaViewModel { ShowPrivacyPolicy = true }, PrivacyCallback, true);
			}
		}
		else
		{
			Application.Current.Shutdown();
		}
	}

	/// <summary>
	/// Runs on a background thread and sets the static HelpRepo.HelpDb before migrating it. The id
	/// counter goes up for every HelpEntry found, even one skipped as a duplicate. For example, if
	/// the third entry duplicates an earlier one, the saved ids are 1, 2 and then 4.
	/// </summary>
	private void InitHelpDb()
	{
		HelpRepo.HelpDb = new HelpDbContext();
		HelpRepo.HelpDb.Database.Migrate();
		var id = 1;
		foreach (var resourceDictionary in MergeHelpResources().MergedDictionaries)
			foreach (var resource in resourceDictionary.Values)
				if (resource is HelpEntry e)
				{
					// OverlayText gets the path appended, so entries with the same text but
					// different paths are kept as separate rows.
					var helpEntry = new HelpDbEntry
					                {
						                OverlayText    = e.OverlayText + " (" + e.Path + ")",
						                Keywords       = e.Keywords,
						                Path           = e.Path,
						                ToolTipContent = e.ToolTipContent,
						                Id             = id++
					                };
					// Each add is saved at once, because this Any query reads the database and
					// would not see entries added earlier in the loop but not yet saved.
					if (!HelpRepo.HelpDb.HelpEntries.Any(h => h.OverlayText == helpEntry.OverlayText))
					{
						HelpRepo.HelpDb.HelpEntries.Add(helpEntry);
						HelpRepo.HelpDb.SaveChanges();
					}
				}
	}

	protected abstract Task<bool> DoPostConnectionActions(bool isReconnect);

	/// <summary>
	/// Since this is async void, an exception cannot reach the event publisher, so it is logged
	/// here instead.
	/// </summary>
	protected virtual async void OnConnectedEvent(ConnectionStateInfo info)
	{
		try
		{
			_ = await DoPostConnectionActions(false);
		}
		catch (Exception ex)
		{
			Logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnConnectedEvent));
		}
	}

	/// <summary>
	/// Shows the blocking message and drops any open connection-lost dialog, then reopens server
	/// selection with fromFailure set to true. The blocking message is hidden in
	/// OnReconnectedEvent, not here.
	/// </summary>
	protected virtual async void OnDisconnectedEvent(ConnectionStateInfo info)
	{
		_commandService.ShowBlockingMessage.Execute(Common.Properties.Resources.Loading);

		_connectionLostViewModel?.CloseWindow();
		_connectionLostViewModel = null;

		await SelectServerAndConnectLogged(true);
	}

	protected virtual async void OnReconnectedEvent(ConnectionStateInfo info)
	{
		// Hides the blocking message that the reconnecting or disconnected handler showed, before
		// the post-connection work runs with isReconnect set to true.
		_commandService.HideBlockingMessage.Execute(null);

		_connectionLostViewModel?.CloseWindow();
		_connectionLostViewModel = null;
		try
		{
			_ = await DoPostConnectionActions(true);
		}
		catch (Exception ex)
		{
			Logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnReconnectedEvent));
		}
	}

	protected virtual async void OnReconnectingEvent(ConnectionStateInfo info)
	{
		try
		{
			_commandService.ShowBlockingMessage.Execute(Common.Properties.Resources.Loading);
			// The connection-lost dialog gets a token that is cancelled two minutes after this
			// line.
			var tokenSource                       = new CancellationTokenSource();
			tokenSource.CancelAfter(TimeSpan.FromMinutes(2));
			_connectionLostViewModel = new ConnectionLostViewModel { Title = Common.Properties.Resources.ConnectionLostReconnectingMsg };

			// The field keeps this dialog so the reconnected and disconnected handlers can close
			// it.
			var r = await DialogService.ShowDialogFromViewModelAsync(_connectionLostViewModel, false, tokenSource.Token);

			// An unconfirmed result leads to a disconnect of the current timer client.
			if (!r.Confirmed)
			{
				// A fresh source is needed because the first one may already be cancelled. This
				// one cancels after 5 milliseconds.
				tokenSource = new CancellationTokenSource();
				tokenSource.CancelAfter(5);
				await BaseTimerClient.DisconnectAsync(tokenSource.Token);
			}
		}
		catch (Exception ex)
		{
			Logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnReconnectingEvent));
		}
	}

	protected abstract ResourceDictionary MergeHelpResources();

	private void PrivacyCallback(EulaViewModel obj)
	{
		if (obj.Confirmed)
		{
			ClientAskedQuestions.Instance.AcceptedPrivacyPolicy = true;
			ClientAskedQuestions.Instance.SaveSettings();
			if (FirstTime)
			{
				FirstTime = false;
				_ = SelectServerAndConnectLogged(false);
			}
		}
		else
		{
			Application.Current.Shutdown();
		}
	}

	/// <summary>
	/// Logs failures from SelectServerAndConnect, because its callers either discard the task or
	/// run inside an async void handler.
	/// </summary>
	private async Task SelectServerAndConnectLogged(bool fromFailure)
	{
		try
		{
			await SelectServerAndConnect(fromFailure);
		}
		catch (Exception ex)
		{
			Logger.LogErrorWithCallerName(ex, "{0}|", nameof(SelectServerAndConnect));
		}
	}

	/// <summary>
	/// Connects at once only when auto-connect is enabled and the scan found exactly one timer with
	/// ServerInfo. Any other case opens the selection dialog.
	/// </summary>
	private async Task SelectServerAndConnect(bool fromFailure, CancellationToken ct = default)
	{
		var scanResults = (await _timerClientManager.ScanForTimersTask).ToList();
		var timer = scanResults.FirstOrDefault();
		if (ClientAskedQuestions.Instance.AutoConnectTimer && timer?.ServerInfo != null && scanResults.Count == 1)
		{
			await _timerClientManager.ConnectTimer(timer);
		}
		else
		{
			// The view model is given the scan results, the manager and fromFailure, so the dialog
			// can connect by itself.
			var viewModel = new SelectServerViewModel(scanResults, _timerClientManager, fromFailure, Execute, ContainerLocator.Current.Resolve<ILogger<SelectServerViewModel>>(), DialogService);
			Logger.LogInformation("Calling ShowDialogFromViewModelAsync - SelectServerAndConnect");
			var results = await DialogService.ShowDialogFromViewModelAsync(viewModel, true, ct);
			if (results.Confirmed)
			{
				// A confirmed dialog that still left no connection runs the selection again,
				// passing on the dialog's FromFailure. Cancelling the dialog shuts the application
				// down.
				if (!BaseTimerClient.IsConnected)
				{
					await SelectServerAndConnect(results.FromFailure);
				}
			}
			else
			{
				Application.Current.Shutdown();
			}
		}
	}
}
