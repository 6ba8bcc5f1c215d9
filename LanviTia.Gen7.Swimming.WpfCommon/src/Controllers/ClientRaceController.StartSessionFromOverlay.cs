using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Prism.Events;
using Prism.Mvvm;
using Microsoft.Extensions.Logging;

using LanviTia.CommonData.BaseClasses;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.PubSubEvents;

namespace LanviTia.Gen7.Swimming.WpfCommon.Controllers
{
    public sealed partial class ClientRaceController : ModelBase
    {
        public async Task<Session?> StartSessionFromOverlay(INewSessionData newSessionViewModel, DateTime? startDate)
        {
            // With no session number entered, the next number after the selected meet's highest is
            // used. With no meet or sessions it is 1, e.g. existing 1..3 gives 4.
            var session = new Session
            {
                StartTime = startDate,
                SessionNumber = newSessionViewModel.SessionNumber ?? ((newSessionViewModel.SelectedMeet?.Sessions?.Max(s => s.SessionNumber)) ?? 0) + 1,
                Tag = newSessionViewModel.SessionTag,
            };
            
            // A missing course mapping is stored as 0, which skips the lane count override below.
            session.SetSerialCourseConfigId(ClientConstants.CurrentCourseId, newSessionViewModel.SelectedCourseMapping?.Id ?? 0);
            
            // Settings are fetched only once and then reused, and that fetch includes scoreboard
            // mappings for the clone below.
            if (Settings == null)
            {
                Settings = await TimerClient.GetSwimmingSettingsAsync(["ScoreboardMappings"]).ConfigureAwait(false);
            }
            
            session.Settings = new SessionSpecificSettings
            {
                AlwaysOffLanes = Settings.DefaultAlwaysOffLanes,
                FirstLane = Settings.DefaultFirstLane,

                PoolLength = Settings.DefaultPoolLength,
                PoolUnit = Settings.DefaultPoolUnit,

                TimingResolution = Settings.TimingResolution,
                PadDelayAtStart = Settings.PadDelayAtStart,
                NearEndPadDelay = Settings.NearEndPadDelay,
                FarEndPadDelay = Settings.FarEndPadDelay,
                RelayJudgingInterval = Settings.RelayJudgingInterval,
                BackupComparisonInterval = Settings.BackupComparisonInterval,
                BackupButtonAdjustment = Settings.BackupButtonAdjustment,
                NearEndPrimaryFinish = Settings.NearEndPrimaryFinish,
                FarEndPrimaryFinish = Settings.FarEndPrimaryFinish,
                NearEndRelayJudgingDevice = Settings.NearEndRelayJudgingDevice,
                FarEndRelayJudgingDevice = Settings.FarEndRelayJudgingDevice,
                OddLengthRaceStartEnd = Settings.OddLengthRaceStartEnd,
                EvenLengthRaceStartEnd = Settings.EvenLengthRaceStartEnd,
                RecordBackupSplits = Settings.RecordBackupSplits,
                PromoteInputsFarEnd = Settings.PromoteInputsFarEnd,
                PromoteInputsNearEnd = Settings.PromoteInputsNearEnd,
                SplitDisplayTime1 = Settings.SplitDisplayTime1,
                SplitDisplayTime2 = Settings.SplitDisplayTime2,
                PostIntermediatePlaces = Settings.PostIntermediatePlaces,
                ScoreboardSplits = Settings.ScoreboardSplits,
                ShowStartReactionTimes = Settings.ShowStartReactionTimes,
                AutomaticallyAdjustLaneMalfunction = Settings.AutomaticallyAdjustLaneMalfunction,
                ScoreboardMappings = new NotifyingObservableCollection<SessionSpecificScoreboardMapping>(Settings.ScoreboardMappings.Select(m => m.CloneSessionSpecifc())),
                DisableStartReactionForBackstroke = Settings.DisableStartReactionForBackstroke,
                ClearLanesOnNextRace = Settings.ClearLanesOnNextRace,
                EmulateTenLaneNumber = Settings.EmulateTenLaneNumber,
                LengthsCountDirection = Settings.LengthsCountDirection,

                ModuleOrder = Settings.ModuleOrder,
                ModulesUsed = Settings.ModulesUsed,

                Use24HourClock = Settings.Use24HourClock,
                ShowSecondsOnTimeOfDay = Settings.ShowSecondsOnTimeOfDay,

                NameCasing = Settings.NameCasing,
                NameFormat = Settings.NameFormat,
                RecordFlag = Settings.RecordFlag,

                ScoreboardIntensity = Settings.ScoreboardIntensity,

                ScoreboardPhasingTime = Settings.DefaultScoreboardPhasingTime,
                ScoreboardPhasingEnabled = Settings.DefaultScoreboardPhasingEnabled,

                ScoreboardSingleLineStepTime = Settings.DefaultScoreboardSingleLineStepTime,
                ScoreboardSingleLineIncludePlaceOrder = Settings.DefaultScoreboardSingleLineIncludePlaceOrder,
                ScoreboardSingleLineStepCount = Settings.DefaultScoreboardSingleLineStepCount,
                ScoreboardSingleLineModuleList = Settings.DefaultScoreboardSingleLineModuleList,

                MissedTouchWarning = Settings.MissedTouchWarning,
                OnlyUseBackstrokeStartReactionForBackstrokeEvents = Settings.OnlyUseBackstrokeStartReactionForBackstrokeEvents,
                ScoreboardDisplayForDq = Settings.ScoreboardDisplayForDq,
                ScoreboardDisplayForMissedFinish = Settings.ScoreboardDisplayForMissedFinish,
                BlankRunningTime = Settings.BlankRunningTime,
                SkipBlanksWhilePhasing = Settings.DefaultSkipBlanksWhilePhasing,
                KeepTimesOnBoardForOffLanesAfterReset = Settings.KeepTimesOnBoardForOffLanesAfterReset,
                
                
                DefaultFarEndOptions = Settings.DefaultFarEndOptions,
                DefaultFarEndRelay = Settings.DefaultFarEndRelay,
                DefaultFarEndMaxRaceDistance = Settings.DefaultFarEndMaxRaceDistance,
                PerCourseLaneMappings = new List<PerCourseLaneMapping>
                {
                    new PerCourseLaneMapping
                    {
                        // Every course from 1 to 4 starts with the same defaults, and only the
                        // selected course is changed afterwards. Indexing by CourseId - 1 depends
                        // on this order.
                        CourseId = 1,
                        LanesInPool = Settings.DefaultLanesInPool,
                        NearEndLaneMapping = Settings.DefaultLaneMapping,
                        FarEndLaneMapping = Settings.DefaultFarEndLaneMapping,
                        NearEndAdvancedLaneMappingString = Settings.NearEndAdvancedLaneMappingString,
                        FarEndAdvancedLaneMappingString = Settings.FarEndAdvancedLaneMappingString,
                    },
                    new PerCourseLaneMapping
                    {
                        CourseId = 2,
                        LanesInPool = Settings.DefaultLanesInPool,
                        NearEndLaneMapping = Settings.DefaultLaneMapping,
                        FarEndLaneMapping = Settings.DefaultFarEndLaneMapping,
                        NearEndAdvancedLaneMappingString = Settings.NearEndAdvancedLaneMappingString,
                        FarEndAdvancedLaneMappingString = Settings.FarEndAdvancedLaneMappingString,
                    },
                    new PerCourseLaneMapping
                    {
                        CourseId = 3,
                        LanesInPool = Settings.DefaultLanesInPool,
                        NearEndLaneMapping = Settings.DefaultLaneMapping,
                        FarEndLaneMapping = Settings.DefaultFarEndLaneMapping,
                        NearEndAdvancedLaneMappingString = Settings.NearEndAdvancedLaneMappingString,
                        FarEndAdvancedLaneMappingString = Settings.FarEndAdvancedLaneMappingString,
                    },
                    new PerCourseLaneMapping
                    {
                        CourseId = 4,
                        LanesInPool = Settings.DefaultLanesInPool,
                        NearEndLaneMapping = Settings.DefaultLaneMapping,
                        FarEndLaneMapping = Settings.DefaultFarEndLaneMapping,
                        NearEndAdvancedLaneMappingString = Settings.NearEndAdvancedLaneMappingString,
                        FarEndAdvancedLaneMappingString = Settings.FarEndAdvancedLaneMappingString,
                    },
                },
                UseChampionshipSeedingForMmData = Settings.UseChampionshipSeedingForMmData,
                EventSkipMode = SessionEventSkipMode.None
            };
            // Only when a real course mapping was chosen does its lane count replace the default.
            // The entry at CurrentCourseId - 1 must exist among the four above.
            if (session.GetSerialCourseConfigId(ClientConstants.CurrentCourseId) > 0)
            {
                session.Settings.PerCourseLaneMappings[ClientConstants.CurrentCourseId - 1].LanesInPool = newSessionViewModel.SelectedCourseMapping?.LaneCount ?? Settings.DefaultLanesInPool;
            }
            // Any other course choice keeps the server's default pool length and unit.
            switch (newSessionViewModel.SelectedLengthAndUnit)
            {
                case AvailableCourse.ShortCourseMeters:
                    // Short course is a 25-length pool and long course is 50, in the chosen unit.
                    session.Settings.PoolLength = 25;
                    session.Settings.PoolUnit = PoolUnit.Meters;
                    break;
                case AvailableCourse.ShortCourseYards:
                    session.Settings.PoolLength = 25;
                    session.Settings.PoolUnit = PoolUnit.Yards;
                    break;
                case AvailableCourse.LongCourseMeters:
                    session.Settings.PoolLength = 50;
                    session.Settings.PoolUnit = PoolUnit.Meters;
                    break;
            }
            return session;
        }

        // Not built: nothing calls this method, and it rests on members that no part (nor the timer
        // server) has: GetRaceLaneStatusesAsync and GetBackupsAsync timer calls, a SessionInfo with
        // Adjustments, and the EventsInCurrentSession and SessionHeats lists.
#if CURRENT_RACE_CHANGED_HANDLER
        private async Task HandleCurrentRaceChanged(SwimHeat heat, TimingEventEnd startEnd)
        {
            // First throws if the server's heat refers to an event or heat not loaded in this
            // session. The local lists must be refreshed before this runs.
            var currentEventFromServer = EventsInCurrentSession.First(e => e.Id == heat.SwimEvent.Id);
            var currentHeatFromServer = SessionHeats.First(h => h.Id == heat.Id);
            IEnumerable<ServerLaneStatus> currentHeatStatus = new List<ServerLaneStatus>();

            // Fetch LaneStatus data from server
            if (currentHeatFromServer.Lanes.Any() && currentHeatFromServer.Status >= RaceStatus.Running)
            {
                // A null reply from the server keeps the empty status list, so the lanes below
                // take the status fallbacks rather than throwing.
                currentHeatStatus = await TimerClient.GetRaceLaneStatusesAsync(currentEventFromServer.Id, currentHeatFromServer.Id) ?? currentHeatStatus;
                _eventInfoForSessionInfo = new SessionInfo { Adjustments = await TimerClient.GetBackupsAsync(CurrentSession.Id, currentHeatFromServer.Id) };
            }

            _logger.LogInformation($"Server Race {currentEventFromServer.Id} {currentEventFromServer.DescriptionString}");

            // the Client sometimes gets out of sync, this fixes it
            CurrentEvent = currentEventFromServer;
            // Change is disabled while event number, heat number and selected event are set one by
            // one. That way, the partial updates don't trigger an event or heat change of their
            // own.
            EventHeatChangeEnabled = false;
            EventNumber = currentEventFromServer.EventNumber;
            HeatNumber = currentHeatFromServer.HeatNumber;
            // Reference equality: matches only if the session's event list holds the same instance
            // that was just assigned to CurrentEvent.
            SelectedEvent = CurrentSession.Events?.ToList().FirstOrDefault(e => e == CurrentEvent);
            // Falls back to the bare event number when the event isn't in the session list, e.g.
            // "12".
            SelectedEventTitle = SelectedEvent?.NumberDescriptionAndRound ?? EventNumber.ToString();
            EventHeatChangeEnabled = true;

            // A fresh heat object is built, not the server's, and it starts with no lanes. Lanes
            // are added in the loop below, so it has to be assigned before the loop.
            CurrentHeat = new SwimHeat
            {
                Distance = currentHeatFromServer.Distance,
                PoolUnit = currentHeatFromServer.PoolUnit,
                PoolLength = currentHeatFromServer.PoolLength,
                TimingResolution = currentHeatFromServer.TimingResolution,
                FirstLane = currentHeatFromServer.FirstLane,
                RaceNumber = currentHeatFromServer.RaceNumber,
                IsRelay = currentHeatFromServer.IsRelay,
                StartTime = currentHeatFromServer.StartTime,
                RaceOptions = currentHeatFromServer.RaceOptions,
                SwimEvent = CurrentEvent,
                HeatNumber = currentHeatFromServer.HeatNumber,
                StartEnd = CurrentEvent.StartEnd,
                FinishEnd = CurrentEvent.FinishEnd,
                StartType = currentHeatFromServer.StartType
            };
            
            // A lane controller gets updated only when its lane number appears in the server heat.
            // Lane statuses are matched where present; if the heat isn't running or has no lanes,
            // the status list stays empty and the status fallbacks below apply.
            var laneData = LaneControllers
                .ToList()
                .Join(
                    currentHeatFromServer.Lanes,
                    laneController => laneController.Lane.LaneNumber,
                    lane => lane.LaneNumber,
                    (laneController, lane) => (laneController, lane))
                .GroupJoin(
                    currentHeatStatus,
                    tuple => tuple.laneController.Lane.LaneNumber,
                    laneStatus => laneStatus.LaneNumber,
                    (tuple, statuses) => (tuple.laneController, tuple.lane, status: statuses.FirstOrDefault())
                );
            
            // Lane number -1 is the no-swim lane. It never joins with server lanes, so it is
            // pointed at the new heat separately.
            var noSwimLane = LaneControllers.FirstOrDefault(lc => lc.Lane.LaneNumber == -1);
            if (noSwimLane?.Lane != null) { noSwimLane.Lane.SwimHeat = CurrentHeat; }
            
            foreach (var (laneController, serverLane, laneStatus) in laneData)
            {
                laneController.UpdateLaneData(serverLane);
                // Race progress is reset for every matched lane, since the controller may still
                // hold counts from the previous race.
                laneController.LengthsCompleted = 0;
                laneController.IsTimeWarning = false;
                laneController.Lane.SwimHeat = CurrentHeat;
                laneController.Lane.LengthsRequired = CurrentHeat.Lengths;
                laneController.Lane.AthleteId = serverLane?.AthleteId!;
                laneController.Lane.AthleteStatus = serverLane?.AthleteStatus ?? AthleteStatus.OK;
                laneController.Lane.RelayAthletes = serverLane?.RelayAthletes.Select(r => new RelayAthlete
                {
                    AthleteId = r.AthleteId,
                    ExchangePosition = r.ExchangePosition,
                    LaneId = r.LaneId,
                    Lane = laneController.Lane,
                }).ToObservableCollection() ?? laneController.Lane.RelayAthletes;
                CurrentHeat.Lanes.Add(laneController.Lane);
                // Lanes numbered past the current course's lane count are marked inactive.
                // CourseId is 1-based and indexes the four per-course mappings, e.g. CourseId 2
                // uses index 1.
                laneController.IsActive = laneController.Lane.LaneNumber <= CurrentSession.Settings.PerCourseLaneMappings[CourseId - 1].LanesInPool; 
                laneController.NearEndTimingStatus = laneStatus?.NearEndTimingStatus ?? TimingStatus.OK;
                laneController.FarEndTimingStatus = laneStatus?.FarEndTimingStatus ?? TimingStatus.OK;
        
                // Split clearing touches bound UI collections, so it is marshalled to the UI
                // thread.
                _execute.OnUIThread(laneController.ClearSplits);
                
                // None means the race isn't started from either end. Otherwise every lane is
                // started from that end, and the heat takes the controller's start time.
                if (startEnd != TimingEventEnd.None)
                {
                    CurrentHeat.StartTime = StartTime;
                    laneController.Start(startEnd);
                }

                if (laneController.IsActive)
                {
                    // Individual lanes resolve one athlete. The relay branch also runs for
                    // non-relay lanes without an athlete id, and for those it walks the relay list
                    // left by UpdateLaneData.
                    if (!CurrentHeat.IsRelay && laneController.Lane.AthleteId is not null)
                    {
                        laneController.Lane.Athlete = _athletesDictionary?.GetValue((int)laneController.Lane.AthleteId);
                    }
                    else
                    {
                        foreach (var r in laneController.Lane.RelayAthletes.ToList())
                        {
                            if (r.AthleteId is not null)
                            {
                                r.Athlete = _athletesDictionary?.GetValue((int)r.AthleteId!)!;
                            }
                            if (r.Athlete is not null)
                            {
                                // Team is resolved only once an athlete was found, so unknown ids
                                // leave Team untouched.
                                r.Athlete.Team = _teamsDictionary?.GetValue(r.Athlete.TeamId);
                            }
                        }
                    }
                }
            }

            // Publishing happens after every lane is attached, so subscribers see the complete
            // heat.
            _eventAggregator.GetEvent<CurrentRaceChangedEvent>().Publish(CurrentHeat);
            RaisePropertyChanged(nameof(CurrentHeat));

            // Backup flags from the previous race no longer apply to the new one.
            BackupsAreFlagged = false;
        }
#endif
    }
}
