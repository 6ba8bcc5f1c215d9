/*
 * Keeps the race controller in step with timer-server notifications and with its own bound
 * properties. Server events (event list, meet and session details, settings, race start, finish
 * and reset, reconnection, start list, unexpected starts) update CurrentSession, the lane
 * controllers and race state, mostly by re-reading data through TimerClient. Changes to
 * HeatNumber, SelectedEvent and SelectedEventTitle flow the other way and ask the server to set
 * the current event and heat, but only while EventHeatChangeEnabled is true. _eventHeatSemaphore
 * serializes rebuilds of the event list. Being async void, the handlers log exceptions instead of
 * letting them escape.
 */
using System.ComponentModel;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using LanviTia.Gen7.Swimming.WpfCommon.PubSubEvents;
using Microsoft.Extensions.Logging;
using MoreLinq;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers;

public sealed partial class ClientRaceController : ModelBase
{
	/// <summary>
	/// Rebuilds the session's event list and reselects an event. The fetch starts before the
	/// semaphore wait, so the network call overlaps any wait for an earlier rebuild.
	/// </summary>
	private async void OnEventSequenceUpdatedEvent(EventSequenceUpdatedEventInfo info)
	{
		_logger.LogInformation("Received EventSequenceUpdated");
		if (CurrentSession == null)
		{
			return;
		}

		// get the data to work with before taking control of the _eventHeatSemaphore
		var incomingSwimEventsTask = TimerClient.GetSwimEventsForSessionAsync(CurrentSession.Id,
				[nameof(SwimEvent.RecordTimes)])
			.ConfigureAwait(true);
		await _eventHeatSemaphore.WaitAsync()
			.ConfigureAwait(true);

		try
		{
			var incomingSwimEvents = await incomingSwimEventsTask;
			// With EventHeatChangeEnabled false, clearing and resetting SelectedEvent below is
			// ignored by OnSelectedEventPropertyChanged, so the rebuild does not send a new
			// current event to the server.
			EventHeatChangeEnabled = false;
			CanChangeEventOrHeat = false;

			// check if the SelectedEvent is still represented
			var oldSelectedEvent = SelectedEvent;
			SelectedEvent = null;
			// The Events collection is replaced through _execute on the UI thread rather than
			// being changed directly from this continuation.
			_execute.OnUIThread(() =>
			{
				CurrentSession.Events.Clear();
				CurrentSession.Events.AddRange(incomingSwimEvents);
			});
			SwimEvent? newSelectedEvent = null;
			// Fallback order: the event with the previously selected Id, else the one whose number
			// matches CurrentEvent.
			if (oldSelectedEvent != null)
			{
				newSelectedEvent = CurrentSession.Events.FirstOrDefault(e => e.Id == oldSelectedEvent.Id);
			}
			else if (CurrentEvent != null)
			{
				newSelectedEvent = CurrentSession.Events.FirstOrDefault(e => e.EventNumber == CurrentEvent.EventNumber);
			}

			// If neither match exists, the event with the lowest Order is chosen; for example, if
			// the old selection was deleted and CurrentEvent is null, the event with Order 1 is
			// picked over Order 2.
			newSelectedEvent ??= CurrentSession.Events.OrderBy(e => e.Order).FirstOrDefault();
			SelectedEvent = newSelectedEvent;

			EventHeatChangeEnabled = true;
			CanChangeEventOrHeat = true;
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnEventSequenceUpdatedEvent));
		}
		finally
		{
			// Released in finally so a failed fetch cannot leave the semaphore held and block
			// every later rebuild.
			_eventHeatSemaphore.Release();
		}
	}

	/// <summary>
	/// Sends the new heat number for CurrentEvent on this course. Changes made while
	/// EventHeatChangeEnabled is false are not sent.
	/// </summary>
	private async void OnHeatNumberPropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName != nameof(HeatNumber))
			return;
		if (!EventHeatChangeEnabled)
			return;
		CanChangeEventOrHeat = false;
		try
		{
			await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, CurrentEvent.Id, HeatNumber))
				.ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnHeatNumberPropertyChanged));
		}
	}

	private async void OnMeetPropertiesUpdatedEvent(MeetPropertiesChangedEventInfo info)
	{
		_logger.LogDebugWithCallerName("{0}", nameof(OnMeetPropertiesUpdatedEvent));
		// Without a current session registered in the container, the id stays 0 and the update is
		// skipped.
		var currentSessionId = _containerProvider.IsRegistered<Session>(ClientConstants.CurrentSession)
			? _containerProvider.Resolve<Session>(ClientConstants.CurrentSession).Id
			: 0;
		if (currentSessionId == 0)
		{
			return;
		}
		try
		{
			var session = await TimerClient.GetSessionAsync(currentSessionId, [nameof(Session.SwimMeet),])
				.ConfigureAwait(true);
			// Copies four meet fields into the existing SwimMeet object instead of replacing it,
			// then raises a change on CurrentSession so bindings re-read it.
			CurrentSession.SwimMeet.Title = session.SwimMeet.Title;
			CurrentSession.SwimMeet.StartDate = session.SwimMeet.StartDate;
			CurrentSession.SwimMeet.EndDate = session.SwimMeet.EndDate;
			CurrentSession.SwimMeet.GoverningBody = session.SwimMeet.GoverningBody;
			RaisePropertyChanged(nameof(CurrentSession));
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnMeetPropertiesUpdatedEvent));
		}
	}

	private void OnPropertyChanged(object? sender, PropertyChangedEventArgs args)
	{
		if (args.PropertyName == nameof(IsReset))
		{
			// The arm-all flags are true only while the race is not reset.
			CanSplitArmAll = CanFinishArmAll = !IsReset;
			UpdatePlusMinusTouchCommands();
		}
		else if (args.PropertyName == nameof(CourseId))
		{
			// Every lane controller receives the new CourseId.
			LaneControllers.ForEach(lc => lc.CourseId = CourseId);
		}
	}
	
	/// <summary>
	/// Notification(s) that the race IsFinished property has changed
	/// </summary>
	/// <param name="info"></param>
	private void OnRaceFinishedEvent(RaceFinishedEventInfo info)
	{
		// A finished race also triggers InvokeNewSplitArrived; a false value only clears
		// IsFinished.
		IsFinished = info.IsFinished;
		if (IsFinished)
		{
			InvokeNewSplitArrived();
		}
	}

	/// <summary>
	/// Notification that a new race can be timed: start/split/finish/reset
	/// </summary>
	/// <param name="startedInfo"></param>
	private async void OnRaceStartedEvent(RaceStartedEventInfo startedInfo)
	{
		// Acts only when the start info is closed and the controller is currently reset; any other
		// start is ignored here.
		if (!startedInfo.IsClosed)
		{
			return;
		}
		if (!IsReset)
		{
			return;
		}
		try
		{
			StartTime = startedInfo.RealStartTime;
			// IsReset and IsFinished are cleared before NewRace runs, and start reactions are
			// requested only after NewRace completes.
			IsReset = false;
			IsFinished = false;
			await NewRace(startedInfo.TimingEventEnd)
				.ConfigureAwait(true);

			await GetStartReactionsFromServer()
				.ConfigureAwait(true);
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnRaceStartedEvent));
		}
	}

	private async void OnReconnectedEvent(ConnectionStateInfo _)
	{
		// Runs only when TimerClient exists and reports no version mismatches; a null TimerClient
		// yields null rather than false, so nothing happens.
		if (TimerClient?.VersionMismatches.Any() == false)
		{
			try
			{
				await TimerClient.RegisterControlForCourseAsync(new RegisterControlForCourseInfo(CourseId))
					.ConfigureAwait(true);
				var currentEvent = await TimerClient
					.GetCurrentSwimEventAsync(new GetCurrentSwimEventInfo(CourseId))
					.ConfigureAwait(true);
				var currentHeat = await TimerClient
					.GetCurrentSwimHeatAsync(new GetCurrentSwimHeatInfo(CourseId))
					.ConfigureAwait(true);
				// A heat still running on the server is rebuilt locally from its StartEnd and then
				// recovered; otherwise the current event's session is set again for this course.
				if (currentHeat?.IsRunning == true)
				{
					await NewRace(currentHeat.StartEnd)
						.ConfigureAwait(true);
					await RecoverCurrentlyRunningRace()
						.ConfigureAwait(true);
				}
				else if (currentEvent is not null)
				{
					await TimerClient.SetCurrentSessionAsync(new SetCurrentSessionInfo(CourseId, currentEvent.SessionId))
						.ConfigureAwait(true);
				}
			}
			catch (Exception ex)
			{
				_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnReconnectedEvent));
			}
		}
	}

	/// <summary>
	/// Notification that the race has been reset
	/// </summary>
	/// <param name="info"></param>
	public async void OnResetEvent(RaceResetEventInfo info)
	{
		IsReset = true;
		BackupsAreFlagged = false;
		// When a finished heat is reset, it becomes LastCompletedHeat and each lane takes its
		// controller's IsActive, matched by lane number; controllers without a matching lane are
		// left out by the join.
		if (IsFinished && CurrentHeat != null)
		{
			LastCompletedHeat = CurrentHeat;
			foreach (var (controller, lane) in LaneControllers.Join(LastCompletedHeat.Lanes, c => c.Lane.LaneNumber, l => l.LaneNumber,
				(controller, lane) => (controller, lane)))
			{
				lane.IsActive = controller.IsActive;
			}
		}
		// Every lane controller loses its backup flag and refreshes its command strings, whether
		// or not the race had finished.
		foreach (var lc in LaneControllers)
		{
			lc.IsBackupFlagged = false;
			lc.UpdateCommandStrings();
		}
	}

	/// <summary>
	/// Sends the selected event as current for this course with heat -1. A null SelectedEvent is
	/// ignored.
	/// </summary>
	private async void OnSelectedEventPropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName != nameof(SelectedEvent))
			return;
		if (!EventHeatChangeEnabled || SelectedEvent == null)
			return;
		CanChangeEventOrHeat = false;
		try
		{
			await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, SelectedEvent.Id, -1))
				.ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnSelectedEventPropertyChanged));
		}
	}

	private async void OnSelectedEventTitlePropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName != nameof(SelectedEventTitle))
			return;
		// Text that does not parse as an integer is ignored.
		if (!EventHeatChangeEnabled || !int.TryParse(SelectedEventTitle, out var newEventNumber))
			return;
		_logger.LogDebug($"NewEvent: {newEventNumber}");
		CanChangeEventOrHeat = false;
		try
		{
			// Uses the session event with that number, or creates one; for example, typing "7"
			// when no event 7 exists sends CreateEventInfo(CourseId, 7, 7).
			var swimEvent = CurrentSession.Events.FirstOrDefault(swimEvent => swimEvent.EventNumber == newEventNumber)
			                ?? await TimerClient.CreateEventAsync(
				                    new CreateEventInfo(CourseId, newEventNumber, newEventNumber))
				                .ConfigureAwait(true);
			await TimerClient
				.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, swimEvent.Id, -1))
				.ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnSelectedEventTitlePropertyChanged));
		}
	}

	private async void OnSessionPropertiesChangedEvent(SessionPropertiesChangedEventInfo info)
	{
		_logger.LogDebugWithCallerName("{0}", nameof(OnSessionPropertiesChangedEvent));
		var currentSessionId = 0;
		// Same pattern as the meet handler: no registered current session means no refresh.
		if (_containerProvider.IsRegistered<Session>(ClientConstants.CurrentSession))
		{
			currentSessionId = _containerProvider.Resolve<Session>(ClientConstants.CurrentSession).Id;
		}
		if (currentSessionId == 0)
		{
			return;
		}
		try
		{
			var session = await TimerClient.GetSessionAsync(currentSessionId)
				.ConfigureAwait(true);
			// Only SessionNumber, StartTime and Tag are copied onto the existing CurrentSession.
			CurrentSession.SessionNumber = session.SessionNumber;
			CurrentSession.StartTime = session.StartTime;
			CurrentSession.Tag = session.Tag;
			RaisePropertyChanged(nameof(CurrentSession));
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnSessionPropertiesChangedEvent));
		}
	}

	private async void OnSessionSettingsChangedEvent(SessionSettingsChangedEventInfo info)
	{
		_logger.LogInformationWithCallerName("{0}", nameof(OnSessionSettingsChangedEvent));
		try
		{
			// Refreshes the global settings with scoreboard mappings, then the session settings
			// with per-course lane mappings.
			Settings = await TimerClient.GetSwimmingSettingsAsync([nameof(SwimmingSettings.ScoreboardMappings)])
				.ConfigureAwait(true);

			var session = await TimerClient.GetSessionAsync(CurrentSession.Id,
					[nameof(Session.Settings), $"{nameof(Session.Settings)}.{nameof(SessionSpecificSettings.PerCourseLaneMappings)}"])
				.ConfigureAwait(true);
			CurrentSession.Settings = session.Settings;
			// The new settings are assigned both to CurrentSession and to the container-registered
			// session.
			_containerProvider.Resolve<Session>(ClientConstants.CurrentSession).Settings = session.Settings;

			// Lanes are adjusted only while reset, so a race in progress keeps its lane layout
			// until the next reset.
			if (IsReset)
			{
				AdjustLanesAfterSettingsChange();
				LanesChanged?.Invoke(this, EventArgs.Empty);
			}
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnSessionSettingsChangedEvent));
		}
	}
	
	private void OnStartFromWrongEndEvent(StartFromWrongEndEventInfo info)
	{
		try
		{
			_logger.LogInformation($"Received {nameof(OnStartFromWrongEndEvent)} {info.AbsoluteTimeStamp}");
			var evt = _eventAggregator.GetEvent<UnexpectedStartEvent>();
			evt.Publish(new UnexpectedStartInfo
			{
				EventEnd = info.EventEnd,
				StartTime = info.StartTime,
				AbsoluteTimeStamp = info.AbsoluteTimeStamp,
				TimingResolution = CurrentSession?.Settings?.TimingResolution ?? TimingResolution.Hundredths,
				UnexpectedStartType = UnexpectedStartType.WrongEnd
			});
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnStartFromWrongEndEvent));
		}
	}

	private async void OnStartListUpdatedEvent(StartListUpdatedEventInfo info)
	{
		try
		{
			var (startNumber, eventNumber, heatNumber) = info;
			// An event or heat number of 0 matches anything. For example, (start, 0, 3) with
			// current heat 3 reloads, while (start, 5, 3) with current event 4 is ignored.
			if (CurrentEvent == null || CurrentHeat == null ||
			    (eventNumber != CurrentEvent.EventNumber && eventNumber != 0) ||
			    (heatNumber != CurrentHeat.HeatNumber && heatNumber != 0))
				return;
			// The reload uses the controller's own event and heat numbers, not the ones in the
			// notification.
			await UpdateStartList(startNumber, CurrentEvent.EventNumber, CurrentHeat.HeatNumber)
				.ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnStartListUpdatedEvent));
		}
	}

	private void OnStartWithoutResetEvent(StartWithoutResetEventInfo info)
	{
		try
		{
			_logger.LogInformation($"Received {nameof(OnStartWithoutResetEvent)} {info.AbsoluteTimeStamp}");
			var evt = _eventAggregator.GetEvent<UnexpectedStartEvent>();
			evt.Publish(new UnexpectedStartInfo
			{
				EventEnd = info.EventEnd,
				StartTime = info.StartTime,
				AbsoluteTimeStamp = info.AbsoluteTimeStamp,
				TimingResolution = CurrentSession.Settings.TimingResolution,
				UnexpectedStartType = UnexpectedStartType.WithoutReset
			});
		}
		catch (Exception ex)
		{
			_logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnStartWithoutResetEvent));
		}
	}

	/// <summary>
	/// Gives the lane controller with lane number -1 one split per distinct length found across the
	/// other lanes. For example, lanes with splits 50, 100 and 50 produce 50 and 100, sorted
	/// ascending. Only ArgumentException is caught here.
	/// </summary>
	private void OnUpdateLaneSplits(SplitsUpdatedInfo obj)
	{
		try
		{
			var dummyController = LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == -1);
			var splits = LaneControllers
				.Where(lc => !(lc.Lane.LaneNumber == -1))
				.SelectMany(lc => lc.GetSplitTimesList())
				.GroupBy(spl => spl.Length)
				.Select(grp => grp.First())
				.ToList();
			if (dummyController == null)
			{
				return;
			}
			var newSplitsToAdd = splits
				.Select(s => new SplitTime { Length = s.Length, Lane = dummyController.Lane })
				.OrderBy(s => s.Length)
				.ToList();
			_execute.OnUIThread(() => 
			{
				dummyController.Lane.SplitTimes.Clear();
				dummyController.Lane.SplitTimes.AddRange(newSplitsToAdd);
			});
		}
		catch (ArgumentException argEx)
		{
			_logger.LogError("{A}", argEx.ToString());
		}
	}

	private void PlusTouch(Lane lane)
	{
		// A null lane, no matching controller, or a command that cannot execute all do nothing.
		if (lane is null)
		{
			return;
		}
		var controller = LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == lane.LaneNumber);
		if (controller?.PlusTouchCommand?.CanExecute() is true)
		{
			controller.PlusTouchCommand.Execute();
		}
	}
}
