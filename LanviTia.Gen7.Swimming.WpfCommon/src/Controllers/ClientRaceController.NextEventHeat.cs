/*
 * Handles one course's session setup and event and heat stepping by sending requests to the timer
 * server through TimerClient, and handles the server's connection, session, event/heat and
 * distance notifications. NewSession builds or reuses a meet and session, then activates the
 * course, makes the session current and chooses a lane mapping. NextEvent, NextHeat,
 * NextUnusedHeat and OnEventNumberPropertyChanged each work out a target event or heat and end
 * with SetCurrentEventHeatAsync. Incoming event/heat notices reach ChangeCurrentEventHeat and
 * session notices reach ChangeCurrentSession. EventHeatChangeEnabled is shared state: NewSession
 * clears it while it runs, and OnEventNumberPropertyChanged does nothing while it is false.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Timers;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.Controls;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers;

public sealed partial class ClientRaceController : ModelBase
{
    /// <summary>
    /// Three paths set `session`: a new meet with a new session, an existing meet with a new
    /// session, or an existing meet with an existing session. One of them must apply, because
    /// `session.Id` is read unconditionally after the branches. Any exception is logged and
    /// rethrown to the caller.
    /// </summary>
    public async Task NewSession(INewSessionData newSessionData)
    {
        try
        {
            Session session = null;
            // While this is false, EventNumber edits are ignored by OnEventNumberPropertyChanged.
            // It is set back to true only at the end of a successful run.
            EventHeatChangeEnabled = false;
            if (newSessionData.CreateNewMeet)
            {
                _logger.LogInformation("Creating New Meet and Session");
                var meet = new SwimMeet
                {
                    Title          = newSessionData.NewMeetName,
                    StartDate      = newSessionData.MeetStartDate,
                    EndDate        = newSessionData.MeetEndDate,
                    GoverningBody  = newSessionData.GoverningBody
                };
                // The session and its default events are built locally first. The meet is then
                // saved, and the session is added under the server-returned meet's Id, so the meet
                // must exist on the server before AddSessionAsync.
                session = await CreateNewSession(newSessionData, newSessionData.SessionStartDateTime);
                if (newSessionData.IsAddingDefaultEvents)
                {
                    AddDefaultEventsToSession(session, newSessionData.DefaultEventSequenceItems);
                }

                // The returned meet replaces the local object, so `meet.Id` on the next lines is
                // the id the server holds.
                meet = await TimerClient.AddSwimMeetAsync(meet).ConfigureAwait(true);
                meet.Sessions.Add(session);
                session = await TimerClient.AddSessionAsync(session, meet.Id).ConfigureAwait(true);
            }
            else if (newSessionData.UseExistingMeet)
            {
                _logger.LogInformation($"Using Existing Meet, Id: {newSessionData.SelectedMeet.Id}");
                if (newSessionData.CreateNewSession)
                {
                    _logger.LogInformation("Creating New Session");
                    session = await CreateNewSession(newSessionData, newSessionData.SessionStartDateTime);
                    // The new session is added to the caller's SelectedMeet and to a freshly
                    // fetched copy of the meet, which is loaded with its Sessions.
                    newSessionData.SelectedMeet.Sessions.Add(session);
                    var meet = await TimerClient.GetSwimMeetAsync(newSessionData.SelectedMeet.Id, "Sessions").ConfigureAwait(true);
                    meet.Sessions.Add(session);
                    if (newSessionData.IsAddingDefaultEvents)
                    {
                        AddDefaultEventsToSession(session, newSessionData.DefaultEventSequenceItems);
                    }

                    session = await TimerClient.AddSessionAsync(session, meet.Id).ConfigureAwait(true);
                }
                else if (newSessionData.UseExistingSession)
                {
                    _logger.LogInformation($"Using Existing Session. Id: {newSessionData.SelectedSession.Id} ");
                    session = await TimerClient.GetSessionAsync(newSessionData.SelectedSession.Id).ConfigureAwait(true);
                    // The serial course config is written to the server only when a mapping was
                    // chosen and it differs from the session's current one. Otherwise the fetched
                    // session is used as is.
                    if (newSessionData.SelectedCourseMapping != null && session.GetSerialCourseConfigId(ClientConstants.CurrentCourseId) != newSessionData.SelectedCourseMapping.Id)
                    {
                        session.SetSerialCourseConfigId(ClientConstants.CurrentCourseId, newSessionData.SelectedCourseMapping.Id);
                        session = await TimerClient.UpdateSessionAsync(new UpdateSessionInfo(session)).ConfigureAwait(true);
                    }
                }
            }
            // CurrentSession is cleared here and is not set in this method;
            // OnCurrentSessionChangedEvent loads a session through ChangeCurrentSession when a
            // session-change notice arrives.
            CurrentSession = null;
            await TimerClient.ActivateCourseAsync(new ActivateCourseInfo(CourseId)).ConfigureAwait(true);
            await TimerClient.SetCurrentSessionAsync(new SetCurrentSessionInfo(CourseId, session.Id)).ConfigureAwait(true);
            // A MultiplexAdapter backplane always gets lane mapping 0. Other backplanes get a
            // mapping only on FirstTime, and only when the session's serial config id is above 0,
            // so an id of 0 leaves the mapping untouched.
            if (TimerClient.ServerInfo.BackplaneType == BackplaneType.MultiplexAdapter)
            {
                await TimerClient.ActivateLaneMappingAsync(new ActivateLaneMappingInfo(CourseId, 0)).ConfigureAwait(true);
            }
            else if (newSessionData.FirstTime)
            {
                var serial = session.GetSerialCourseConfigId(ClientConstants.CurrentCourseId);
                if (serial > 0)
                {
                    _logger.LogInformation($"Setting Serial Course {serial}");
                    await TimerClient.ActivateLaneMappingAsync(new ActivateLaneMappingInfo(CourseId, serial)).ConfigureAwait(true);
                }
            }
            EventHeatChangeEnabled = true;
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex, "{0}|", nameof(NewSession));
            throw;
        }
    }

    public event EventHandler<GenericEventArgs<bool?>> NewSessionNeeded;

    public event EventHandler NewSplitArrived;

    /// <summary>
    /// Orders events by Order and picks the one after SelectedEvent in the list this course uses.
    /// If there is none, it creates one. An empty or missing event list returns without any
    /// request.
    /// </summary>
    public async Task NextEvent()
    {
        try
        {
            if (CurrentSession?.Events == null || !CurrentSession.Events.Any())
            {
                return;
            }
            // Cleared before any server request, as in NextHeat and OnEventNumberPropertyChanged;
            // none of these methods sets it back.
            CanChangeEventOrHeat = false;
            var events           = CurrentSession.Events.OrderBy(evt => evt.Order).ToList();
            switch (CurrentSession.Settings.EventSkipMode)
            {
                // Example with events E1 Mens, E2 Womens, E3 Mixed, E4 None: boys = [E1, E3] and
                // girls = [E2, E4]. On course 1 with E1 selected, l1Index is 0, so E3 is chosen.
                // With E3 selected, ElementAtOrDefault(2) is null and a new event is created. If
                // SelectedEvent is not in the list, IndexOf gives -1, so the first event of the
                // list is chosen.
                case SessionEventSkipMode.Pool1MalePool2Female:
                {
                    // Mixed events are grouped with the boys and None (gender not set) events with the girls, so
                    // every event belongs to exactly one of the two lists.
                    var boys  = events.Where(evt => evt.Gender is Gender.Mens or Gender.Mixed).ToList();
                    var girls = events.Where(evt => evt.Gender is Gender.Womens or Gender.None).ToList();
                    var l1Index = SelectedEvent == null ? -1 : boys.IndexOf(SelectedEvent);
                    var l2Index = SelectedEvent == null ? -1 : girls.IndexOf(SelectedEvent);
                    // Only course ids 1 and 2 are handled in the split modes. Any other id makes
                    // no request.
                    if (CourseId == 1)
                    {
                        var eventToSelect = boys.ElementAtOrDefault(l1Index + 1);
                        // Split modes create the new event with EventNumber + 2, while the default
                        // mode uses EventNumber + 1.
                        eventToSelect = eventToSelect ?? await TimerClient.CreateEventAsync(new CreateEventInfo(CourseId, EventNumber + 2, int.MaxValue)).ConfigureAwait(true);
                        if (eventToSelect != null)
                        {
                            // Every event switch in this file passes heat -1, while heat switches
                            // pass a computed heat number.
                            await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, eventToSelect.Id, -1)).ConfigureAwait(false);
                        }
                    }
                    else if (CourseId == 2)
                    {
                        var eventToSelect = girls.ElementAtOrDefault(l2Index + 1);
                        eventToSelect = eventToSelect ?? await TimerClient.CreateEventAsync(new CreateEventInfo(CourseId, EventNumber + 2, int.MaxValue)).ConfigureAwait(true);
                        if (eventToSelect != null)
                        {
                            await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, eventToSelect.Id, -1)).ConfigureAwait(false);
                        }
                    }
                    break;
                }
                // This is the mirror of the mode above: course 1 walks the girls list and course 2
                // walks the boys list, with the same Mixed and None grouping.
                case SessionEventSkipMode.Pool1FemalePool2Male:
                {
                    var girls = events.Where(evt => evt.Gender is Gender.Womens or Gender.None).ToList();
                    var boys  = events.Where(evt => evt.Gender is Gender.Mens or Gender.Mixed).ToList();
                    var l1Index = SelectedEvent == null ? -1 : girls.IndexOf(SelectedEvent);
                    var l2Index = SelectedEvent == null ? -1 : boys.IndexOf(SelectedEvent);
                    if (CourseId == 1)
                    {
                        var eventToSelect = girls.ElementAtOrDefault(l1Index + 1);
                        eventToSelect = eventToSelect ?? await TimerClient.CreateEventAsync(new CreateEventInfo(CourseId, EventNumber + 2, int.MaxValue)).ConfigureAwait(true);
                        if (eventToSelect != null)
                        {
                            await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, eventToSelect.Id, -1)).ConfigureAwait(false);
                        }
                    }
                    else if (CourseId == 2)
                    {
                        var eventToSelect = boys.ElementAtOrDefault(l2Index + 1);
                        eventToSelect = eventToSelect ?? await TimerClient.CreateEventAsync(new CreateEventInfo(CourseId, EventNumber + 2, int.MaxValue)).ConfigureAwait(true);
                        if (eventToSelect != null)
                        {
                            await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, eventToSelect.Id, -1)).ConfigureAwait(false);
                        }
                    }
                    break;
                }
                // All other skip modes, including the heat-parity ones, step through the full
                // ordered list.
                default:
                {
                    var index = SelectedEvent == null ? -1 : events.IndexOf(SelectedEvent);
                    var eventToSelect = events.ElementAtOrDefault(index + 1);
                    eventToSelect = eventToSelect ?? await TimerClient.CreateEventAsync(new CreateEventInfo(CourseId, EventNumber + 1, int.MaxValue)).ConfigureAwait(true);
                    if (eventToSelect != null)
                    {
                        await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, eventToSelect.Id, -1)).ConfigureAwait(false);
                    }
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex, "{0}|", nameof(NextEvent));
            throw;
        }
    }

    /// <summary>
    /// Computes the next heat for the current event. In the parity modes, each course skips to the
    /// next heat of its own parity. Any other mode simply adds 1.
    /// </summary>
    public async Task NextHeat()
    {
        // This early return leaves CanChangeEventOrHeat as it was.
        if (TimerClient == null || CurrentEvent == null)
        {
            return;
        }
        try
        {
            CanChangeEventOrHeat = false;
            var heatNumber       = 0;
            switch (CurrentSession.Settings.EventSkipMode)
            {
                // Course 1 takes the odd heats and course 2 the even ones. For example, course 1
                // at heat 3 goes to 5 and at heat 4 goes to 5, while course 2 at heat 4 goes to 6
                // and at heat 3 goes to 4.
                case SessionEventSkipMode.Pool1OddHeatsPool2EvenHeats:
                    if (CourseId == 1)
                    {
                        if (HeatNumber % 2 != 0)
                        {
                            heatNumber = HeatNumber + 2;
                        }
                        else
                        {
                            heatNumber = HeatNumber + 1;
                        }
                    }
                    else if (CourseId == 2)
                    {
                        if (HeatNumber % 2 == 0)
                        {
                            heatNumber = HeatNumber + 2;
                        }
                        else
                        {
                            heatNumber = HeatNumber + 1;
                        }
                    }
                    break;
                // This is the same arithmetic with the parities swapped: course 1 takes the even
                // heats and course 2 the odd ones.
                case SessionEventSkipMode.Pool1EvenHeatsPool2OddHeats:
                    if (CourseId == 1)
                    {
                        if (HeatNumber % 2 == 0)
                        {
                            heatNumber = HeatNumber + 2;
                        }
                        else
                        {
                            heatNumber = HeatNumber + 1;
                        }
                    }
                    else if (CourseId == 2)
                    {
                        if (HeatNumber % 2 != 0)
                        {
                            heatNumber = HeatNumber + 2;
                        }
                        else
                        {
                            heatNumber = HeatNumber + 1;
                        }
                    }
                    break;
                default:
                    heatNumber = HeatNumber + 1;
                    break;
            }
            // ConfigureAwait(false) is used only on the final await of each method. Earlier awaits
            // keep true because more work follows them.
            await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, CurrentEvent.Id, heatNumber)).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex, "{0}|", nameof(NextHeat));
            throw;
        }
    }

    /// <summary>
    /// Selects the heat one past the highest heat number the server holds for the current event.
    /// Gaps are not reused: heats 1, 2 and 4 give 5. No heats at all gives 1.
    /// </summary>
    public async Task NextUnusedHeat()
    {
        try
        {
            if (CurrentEvent == null)
            {
                return;
            }
            var    heats     = (await TimerClient.GetSwimHeatsForEventAsync(CurrentEvent.Id).ConfigureAwait(false)).ToList();
            int    heatValue = heats.Any() ? heats.Max(h => h.HeatNumber) + 1 : 1;
            await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, CurrentEvent.Id, heatValue)).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex, "{0}|", nameof(NextUnusedHeat));
            throw;
        }
    }

    private async void OnConnectedEvent(ConnectionStateInfo info)
    {
        // The `?? true` makes a null TimerClient or a null VersionMismatches skip the settings
        // load, just like a non-empty mismatch list.
        if (TimerClient?.VersionMismatches?.Any() ?? true)
        {
            return;
        }

        try
        {
            // Settings are fetched with ScoreboardMappings included and replace Settings as a
            // whole. Failures are logged and not rethrown, because an async void handler has no
            // caller to receive them.
            var settings = await TimerClient.GetSwimmingSettingsAsync("ScoreboardMappings").ConfigureAwait(false);
            Settings = settings;
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnConnectedEvent));
        }
    }

    /// <summary>
    /// Only the course id, event id and changed flag are passed on; the heat number in the notice
    /// is not used here. Exceptions are logged rather than rethrown, as this is an async void
    /// handler.
    /// </summary>
    private async void OnCurrentEventHeatChangedEvent(CurrentEventHeatChangeEventInfo info)
    {
        var (courseId, eventId, heatNumber, eventHeatNumberChanged) = info;
        try
        {
            await ChangeCurrentEventHeat(courseId, eventId, eventHeatNumberChanged).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnCurrentEventHeatChangedEvent));
        }
    }

    /// <summary>
    /// Without a current heat, the notice is dropped. Lengths is read only after Distance and
    /// PoolLength are assigned, so every lane gets the value for the new race.
    /// </summary>
    private void OnCurrentRaceDistanceChangedEvent(CurrentRaceDistanceChangedEventInfo info)
    {
        if (CurrentHeat == null)
        {
            return;
        }
        CurrentHeat.Distance   = info.Distance;
        CurrentHeat.PoolLength = info.PoolLength;
        foreach (var w in LaneControllers)
        {
            w.Lane.LengthsRequired = CurrentHeat.Lengths;
        }
    }

    private async void OnCurrentSessionChangedEvent(CurrentSessionChangeEventInfo info)
    {
        try
        {
            // This await has no ConfigureAwait, so it resumes on the captured context.
            await ChangeCurrentSession(info.SessionId);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnCurrentSessionChangedEvent));
        }
    }

    /// <summary>
    /// Reacts only to EventNumber changes, and only while EventHeatChangeEnabled is true. It finds
    /// the session event with that number and otherwise creates one with the same number, then
    /// makes it current with heat -1. For example, entering 7 with no event 7 creates event 7 and
    /// selects it.
    /// </summary>
    private async void OnEventNumberPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(EventNumber))
        {
            return;
        }
        if (!EventHeatChangeEnabled)
        {
            return;
        }
        try
        {
            CanChangeEventOrHeat = false;
            var swimEvent = CurrentSession.Events.FirstOrDefault(evt => evt.EventNumber == EventNumber);
            swimEvent = swimEvent ?? await TimerClient.CreateEventAsync(new CreateEventInfo(CourseId, EventNumber, EventNumber)).ConfigureAwait(true);
            await TimerClient.SetCurrentEventHeatAsync(new SetCurrentEventHeatInfo(CourseId, swimEvent.Id, -1)).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            _logger.LogErrorWithCallerName(ex, "{0}|", nameof(OnEventNumberPropertyChanged));
        }
    }
}
