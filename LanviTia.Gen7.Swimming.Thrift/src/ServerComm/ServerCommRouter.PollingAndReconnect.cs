/*
 * Wraps each remote call of a Thrift client for a swim timing system in
 * ExecuteInPolicyWithContextName and converts Thrift types to and from the app's domain models.
 * Poll methods fetch pending updates from the server and raise one event per item, in the order
 * received. A heartbeat timer callback reacts to a failed call by stopping the timer and running
 * Reconnect. Reconnect moves CommState through Reconnecting to Open, or to Unavailable on failure,
 * and raises Reconnecting, Reconnected or Closed along the way. The OnBreak, OnHalfOpen, OnReset,
 * OnRetry and OnTimeout callbacks only write error-level log lines with the policy key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Polly;
using Polly.CircuitBreaker;
using Polly.Timeout;
using Microsoft.Extensions.Logging;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.Thrift.Extensions;
using LanviTia.Gen7.Swimming.Thrift.Types;
using ThriftVersionMismatch = LanviTia.Gen7.Swimming.Thrift.Types.ThriftVersionMismatch;

namespace LanviTia.Gen7.Swimming.Thrift.ServerComm
{
    public abstract partial class ServerCommRouter
    {
        /// <summary>
        /// In an unchecked context, the cast of courseId to sbyte wraps values outside -128..127.
        /// Each reaction is read as a tick count of 100 ns, so 1,500,000 becomes a TimeSpan of 0.15
        /// s.
        /// </summary>
        public async Task<List<(int LaneNumber, TimeSpan StartReaction)>> GetStartReactions(int courseId)
        {
            var result = await ExecuteInPolicyWithContextName(() =>
                    Client.GetStartReactionsAsync((sbyte) courseId), nameof(GetStartReactions));
            return result.Select(r => ((int) r.LaneNumber, new TimeSpan(r.StartReaction))).ToList();
        }

        public Task<byte[]> GetStartupDiagnosticsZip()
        {
            return ExecuteInPolicyWithContextName(() =>
                Client.GetStartupDiagnosticsZipAsync(), nameof(GetStartupDiagnosticsZip));
        }

        public Task<SwimEvent> GetSwimEvent(int eventId)
        {
            // The FromThrift conversion runs inside the delegate, so an exception from it passes
            // through the same policy as a transport failure. The same holds for the next four
            // getters.
            return ExecuteInPolicyWithContextName(async () => (await Client.GetSwimEventAsync(eventId))
                .FromThriftSwimEvent(), nameof(GetSwimEvent));
        }

        public Task<SwimHeat> GetSwimHeat(int heatId)
        {
            return ExecuteInPolicyWithContextName(async () => (await Client.GetSwimHeatAsync(heatId))
                .FromThriftSwimHeat(), nameof(GetSwimHeat));
        }

        public Task<SwimMeet> GetSwimMeet(int meetId)
        {
            return ExecuteInPolicyWithContextName(async () => (await Client.GetSwimMeetAsync(meetId))
                .FromThriftSwimMeet(), nameof(GetSwimMeet));
        }

        public Task<SystemCourseStatus> GetSystemCourseStatus()
        {
            return ExecuteInPolicyWithContextName(async () => (await Client.GetSystemCourseStatusAsync())
                .FromThriftSystemCourseStatus(), nameof(GetSystemCourseStatus));
        }

        public Task<Team> GetTeam(int teamId)
        {
            return ExecuteInPolicyWithContextName(async () => (await Client.GetTeamAsync(teamId))
                .FromThriftTeam(), nameof(GetTeam));
        }

        public async Task<List<Team>> GetTeams(SwimMeet meet)
        {
            // Here conversion happens after the policy returns. Passing meet lets each converted
            // team be built with that meet.
            var result = await ExecuteInPolicyWithContextName(() =>
                Client.GetTeamsAsync(meet.Id), nameof(GetTeams));

            return result.Select(t => t.FromThriftTeam(meet)).ToList();
        }

        public Task<DateTime> GetTimeOfDay()
        {
            // The server's long value is read as DateTime ticks, which gives a DateTime of
            // unspecified Kind.
            return ExecuteInPolicyWithContextName(async () =>
            {
                long time = await Client.GetTimeOfDayAsync();
                return new DateTime(time);
            }, nameof(GetTimeOfDay));
        }

        public Task<string> GetTimerSerialNumber()
        {
            // Task.Run queues the policy call on the thread pool. Its Func<Task<T>> overload
            // unwraps the result into a plain Task<string>.
            return Task.Run(() =>
                ExecuteInPolicyWithContextName(() =>
                        Client.GetTimerSerialNumberAsync(), nameof(GetTimerSerialNumber)));
        }

        public async Task<(double IoVolts, double CoreVolts)> GetTimerVoltages()
        {
            var result = await ExecuteInPolicyWithContextName(() =>
                    Client.GetTimerVoltagesAsync(), nameof(GetTimerVoltages));
            // Only the first two values are used. A list of [3.3, 1.2] gives (3.3, 1.2), and a
            // list with fewer than two values gives (0.0, 0.0).
            return result.Count > 1 ? (result[0], result[1]) : (0.0, 0.0);
        }

        public async Task<(int HbaTestResults, int EbaTestResults)> GetTimingBusIntegrityResults()
        {
            var result = await ExecuteInPolicyWithContextName(() =>
                    Client.GetTimingBusIntegrityResultsAsync(), nameof(GetTimingBusIntegrityResults));
            // Mirrors GetTimerVoltages: fewer than two results yields (0, 0), and any values after
            // the second are ignored.
            return result.Count > 1 ? (result[0], result[1]) : (0, 0);
        }

        public Task<SwimmingSettings> GetUserDefaults()
        {
            return Task.Run(() => ExecuteInPolicyWithContextName(async () =>
                    (await Client.GetUserDefaultsAsync()).FromThriftSwimmingSettings(), nameof(GetUserDefaults)));
        }

        public async Task<List<VersionMismatch>> GetVersionMismatches()
        {
            var resultList = await ExecuteInPolicyWithContextName(async () =>
                await Client.GetVersionMismatchesAsync(), nameof(GetVersionMismatches));

            return resultList.Select(v => v.FromThriftVersionMismatch()).ToList();
        }

        /// <summary>
        /// Handlers return a Task, and Reconnect awaits the Invoke result before it continues.
        /// </summary>
        public event Func<string, Task>? Reconnected;

        public event Func<Exception, Task>? Reconnecting;

        /// <summary>
        /// Because this is async void, every exception from the heartbeat is caught here. An
        /// exception that escaped would have no caller to observe it.
        /// </summary>
        private async void HeartbeatTimerCallback(object sender, EventArgs e)
        {
            try
            {
                await ExecuteInPolicyWithContextName(async () =>
                    await Client.HeartBeatAsync(true), nameof(HeartbeatTimerCallback));
            }
            catch (Exception ex)
            {
                // Stopping the timer before reconnecting keeps more ticks from sending heartbeats
                // during the reconnect. The CommState check below also keeps a second failure from
                // starting a nested Reconnect.
                _serverHeartbeatTimer.Stop();
                if (CommState != ServerCommState.Reconnecting)
                {
                    await Reconnect(ex);
                }
            }
        }
        
        public Task<bool> IsLatestLogReady()
        {
            return ExecuteInPolicyWithContextName(() => Client.IsLatestLogReadyAsync(), nameof(IsLatestLogReady));
        }

        public Task<bool> IsStartupDiagnosticsZipReady()
        {
            return ExecuteInPolicyWithContextName(() => 
                Client.IsStartupDiagnosticsZipReadyAsync(), nameof(IsStartupDiagnosticsZipReady));
        }

        public Task ManualStart(int courseId)
        {
            return Task.Run(() => ExecuteInPolicyWithContextName(() => 
                Client.ManualStartAsync((sbyte) courseId), nameof(ManualStart)));
        }

        /// <summary>
        /// Matches the circuit breaker's break callback. The timeSpan is not logged, only the
        /// policy key and the exception message.
        /// </summary>
        private void OnBreak(Exception exception, TimeSpan timeSpan, Context context)
        {
            Logger.LogError("CircuitBreaker BREAK: " + context.PolicyKey + " because " + exception.Message);
        }

        private void OnHalfOpen()
        {
            Logger.LogError("CircuitBreaker HALF-OPEN");
        }

        private void OnReset(Context context)
        {
            Logger.LogError("CircuitBreaker RESET: " + context.PolicyKey);
        }

        private void OnRetry(Exception exception, TimeSpan timeSpan, Context context)
        {
            Logger.LogError($"Retrying operation after {timeSpan.TotalSeconds:0.000}s: {context.PolicyKey}, " +
                            $"{exception.Message}");
        }

        /// <summary>
        /// The task passed in is the operation the timeout gave up on. The continuation logs how it
        /// ends later (faulted, canceled or completed late), after the immediate timeout line
        /// below.
        /// </summary>
        private void OnTimeout(Context context, TimeSpan timeSpan, Task task)
        {
            task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    Logger.LogError(context.PolicyKey + " faulted");
                }
                else
                {
                    if (t.IsCanceled)
                    {
                        Logger.LogError(context.PolicyKey + " canceled");
                    }
                    else
                    {
                        Logger.LogError(context.PolicyKey + " completed after timeout expired");
                    }
                }
            });
            Logger.LogError($"Operation timed out after {timeSpan.TotalSeconds:0.000}s: {context.PolicyKey}");
        }

        public async Task PollAdcValues()
        {
            // A null result means there is nothing to dispatch. Items are handled in order, so a
            // clear-all followed by samples leaves only the later samples.
            var info = await ExecuteInPolicyWithContextName(() =>
                Client.GetAdcValueUpdatesAsync(), nameof(PollAdcValues));
            if (info == null)
            {
                return;
            }

            foreach (var adcInfo in info)
            {
                // After the byte cast, a lane value of 255 stands for "clear all" rather than a
                // per-lane stream sample.
                if ((byte) adcInfo.LaneNumber == 255)
                {
                    AdcClearAllValues?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    AdcStreamValues?.Invoke(this, new GenericEventArgs<AdcStreamValuesEventInfo>(adcInfo.FromThriftSerialAdcStreamInfo()));
                }
            }
        }

        public async Task PollFirmwareUpdateMessages()
        {
            var firmwareInfo = await ExecuteInPolicyWithContextName(() =>
                Client.GetFirmwareUpdateStatusAsync(), nameof(PollFirmwareUpdateMessages));
            if (firmwareInfo == null)
            {
                return;
            }

            // Each entry is converted lazily as the loop reaches it and raised as its own event.
            foreach (var info in firmwareInfo.Select(f => f.FromThriftFirmwareUpdateInfo()))
            {
                FirmwareUpdateStatus?.Invoke(this,
                    new GenericEventArgs<FirmwareUpdateStatusEventInfo>(info));
            }
        }

        public async Task PollLaneUpdates()
        {
            var laneNotifications = await ExecuteInPolicyWithContextName(() =>
                Client.GetLaneUpdatesAsync(), nameof(PollLaneUpdates));
            if (laneNotifications == null)
            {
                return;
            }

            foreach (var n in laneNotifications)
            {
                // Update types with no case are dropped silently. For the flag cases, the event
                // receives Data[1] and whether Data[2] equals 1, so [x, 4, 1] yields (4, true) and
                // [x, 4, 2] yields (4, false). Data[0] is never read by these inline cases.
                switch (n.UpdateType)
                {
                    case ThriftLaneUpdateType.Dq:
                        LaneDq?.Invoke(this, new GenericEventArgs<int, bool>(n.Data[1], n.Data[2] == 1));
                        break;
                    case ThriftLaneUpdateType.NoShow:
                        LaneNoShow?.Invoke(this, new GenericEventArgs<int, bool>(n.Data[1], n.Data[2] == 1));
                        break;
                    case ThriftLaneUpdateType.Exhib:
                        LaneExhib?.Invoke(this, new GenericEventArgs<int, bool>(n.Data[1], n.Data[2] == 1));
                        break;
                    case ThriftLaneUpdateType.OnOff:
                        LaneOnOff?.Invoke(this, new GenericEventArgs<int, bool>(n.Data[1], n.Data[2] == 1));
                        break;
                    case ThriftLaneUpdateType.TimeWarning:
                        LaneTimeWarning?.Invoke(this, new GenericEventArgs<int, bool>(n.Data[1], n.Data[2] == 1));
                        break;
                    case ThriftLaneUpdateType.SplitArm:
                        LaneSplitArm?.Invoke(this, new GenericEventArgs<int>(n.Data[1]));
                        break;
                    case ThriftLaneUpdateType.Backup:
                        // Backup, StatusChanged and Relay hand the whole Data array to FromBinary,
                        // which parses its own layout.
                        BackupButton?.Invoke(this,
                            new GenericEventArgs<LaneBackupButtonEventInfo>(LaneBackupButtonEventInfo.FromBinary(
                                n.Data)));
                        break;
                    case ThriftLaneUpdateType.StatusChanged:
                        LaneStatus?.Invoke(this, new GenericEventArgs<LaneStatusChangedEventInfo>(
                            LaneStatusChangedEventInfo.FromBinary(
                                n.Data)));
                        break;
                    case ThriftLaneUpdateType.Relay:
                        RelayExchange?.Invoke(this,
                            new GenericEventArgs<RelayExchangeEventInfo>(RelayExchangeEventInfo.FromBinary(
                                n.Data)));
                        break;
                    case ThriftLaneUpdateType.FinishArm:
                        // FinishArm, PlusTouch and MinusTouch pass Data[2] as a raw int and do not
                        // compare it to 1.
                        LaneFinishArm?.Invoke(this, new GenericEventArgs<int, int>(n.Data[1], n.Data[2]));
                        break;
                    case ThriftLaneUpdateType.PlusTouch:
                        LanePlusTouch?.Invoke(this, new GenericEventArgs<int, int>(n.Data[1], n.Data[2]));
                        break;
                    case ThriftLaneUpdateType.MinusTouch:
                        LaneMinusTouch?.Invoke(this, new GenericEventArgs<int, int>(n.Data[1], n.Data[2]));
                        break;
                    case ThriftLaneUpdateType.UpdateSplits:
                        UpdateSplits?.Invoke(this, new GenericEventArgs<int>(n.Data[1]));
                        break;
                    case ThriftLaneUpdateType.DiscardBackup:
                        // DiscardBackup reads four elements, so Data must hold at least five
                        // entries. Indices 2 to 4 become three flags that are true only when equal
                        // to 1.
                        LaneDiscardButton?.Invoke(this, new GenericEventArgs<int, bool, bool, bool>(n.Data[1], n.Data[2] == 1, n.Data[3] == 1, n.Data[4] == 1));
                        break;
                }
            }
        }

        public async Task PollSavedRaceUpdates()
        {
            var savedRaceUpdates = await ExecuteInPolicyWithContextName(() =>
                Client.GetSavedRaceUpdatesAsync(), nameof(PollSavedRaceUpdates));

            if (savedRaceUpdates == null)
            {
                return;
            }

            foreach(var info in savedRaceUpdates)
            {
                // Only the HeatId of each saved-race update reaches subscribers.
                SavedRaceUpdated?.Invoke(this, new GenericEventArgs<int>(info.HeatId));
            }
        }

        public Task PromoteCalculatedBackupTime(int courseId, int laneNumber)
        {
            // Both arguments are narrowed to sbyte before they go to the server.
            return ExecuteInPolicyWithContextName(() =>
                Client.PromoteCalculatedBackupTimeAsync((sbyte) courseId, (sbyte) laneNumber), nameof(PromoteCalculatedBackupTime));
        }

        private async Task Reconnect(Exception ex)
        {
            try
            {
                // Setting Reconnecting first makes heartbeat failures during this attempt skip
                // starting another Reconnect. Reconnected handlers still see Reconnecting, because
                // Open is set only after they finish.
                CommState = ServerCommState.Reconnecting;
                if (Reconnecting != null)
                    await Reconnecting?.Invoke(ex);

                await Connect();
                if (Reconnected != null)
                    await Reconnected?.Invoke("Reconnected");
                CommState = ServerCommState.Open;
            }
            catch (Exception)
            {
                // Any failure, whether from a handler or from Connect, lands here. Closed receives
                // the original heartbeat exception, not the one just caught, and CommState ends as
                // Unavailable.
                if (Closed != null)
                    await Closed(ex);
                
                CommState = ServerCommState.Unavailable;
            }
        }

        public Task RefreshStartNodePlugStates(int courseId)
        {
            return ExecuteInPolicyWithContextName(() =>
                Client.RefreshStartNodePlugStatesAsync((sbyte) courseId), nameof(RefreshStartNodePlugStates));
        }

        public Task<bool> RegisterControlForCourse(int courseId)
        {
            // The server's bool reply is returned unchanged.
            return ExecuteInPolicyWithContextName(() =>
                Client.RegisterControlForCourseAsync((sbyte) courseId), nameof(RegisterControlForCourse));
        }

        public Task RemoveAthlete(Athlete athlete)
        {
            // Conversion to the Thrift type runs inside the delegate, so it is redone each time
            // the policy runs it. The same holds for every Remove method below.
            return ExecuteInPolicyWithContextName(() =>
                Client.RemoveAthleteAsync(athlete.ToThriftAthlete()), nameof(RemoveAthlete));
        }

        public Task RemoveRecordTime(RecordTime recordTime)
        {
            return ExecuteInPolicyWithContextName(() =>
                Client.RemoveRecordTimeAsync(recordTime.ToThriftRecordTime()), nameof(RemoveRecordTime));
        }

        public Task RemoveSession(Session session)
        {
            return ExecuteInPolicyWithContextName(() =>
                Client.RemoveSessionAsync(session.ToThriftSession()), nameof(RemoveSession));
        }

        public Task RemoveSwimEvent(SwimEvent swimEvent)
        {
            return ExecuteInPolicyWithContextName(() =>
                Client.RemoveSwimEventAsync(swimEvent.ToThriftSwimEvent()), nameof(RemoveSwimEvent));
        }

        public Task RemoveSwimMeet(SwimMeet meet)
        {
            return ExecuteInPolicyWithContextName(() =>
                Client.RemoveSwimMeetAsync(meet.ToThriftSwimMeet()), nameof(RemoveSwimMeet));
        }
    }
}
