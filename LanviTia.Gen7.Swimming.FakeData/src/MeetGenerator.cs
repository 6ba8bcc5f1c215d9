/*
 * Builds a complete simulated meet: teams and athletes first, then the requested number of
 * sessions, each filled with events. The athletes from `GetTeams` form one list that every event
 * and heat draws from. Each session copies most of its settings from the given `SwimmingSettings`
 * and sets the rest to fixed values. Events come from a per-meet-type table and are built through
 * `EventGenerator` and `RaceGenerator`. Race numbers in `RaceGenerator` are held in a static
 * counter, so they keep counting across sessions and across calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Settings;

namespace LanviTia.Gen7.Swimming.FakeData
{
    public static class MeetGenerator
    {
        private static readonly Random _random = new Random();
        /// <summary>
        /// Meet-type table: the key is the `meetType` passed to `GetMeet`, and each entry lists
        /// events in session order. Key 1 is the only entry here, so any other `meetType` makes the
        /// dictionary indexer throw `KeyNotFoundException`.
        /// </summary>
        private static readonly Dictionary<int, List<SplitEvent>> _eventTypes = new Dictionary<int, List<SplitEvent>>
            {
                { 1, new List<SplitEvent>
                        {
                            new SplitEvent(Gender.Mixed, 200, Stroke.FYI_medley, true),
                            new SplitEvent(Gender.Mixed, 200, Stroke.Freestyle, false),
                            new SplitEvent(Gender.Mixed, 200, Stroke.FYI_medley, false),
                            new SplitEvent(Gender.Mixed, 50, Stroke.Freestyle, false),
                            new SplitEvent(Gender.Mixed, 100, Stroke.Breaststroke, false),
                            new SplitEvent(Gender.Mixed, 100, Stroke.Freestyle, false),
                            new SplitEvent(Gender.Mixed, 500, Stroke.Freestyle, false),
                            new SplitEvent(Gender.Mixed, 200, Stroke.Freestyle, true),
                            new SplitEvent(Gender.Mixed, 100, Stroke.Butterfly, false),
                            new SplitEvent(Gender.Mixed, 100, Stroke.Backstroke, false),
                            new SplitEvent(Gender.Mixed, 400, Stroke.Freestyle, true)
                        }
                    }
            };

        /// <summary>
        /// Every session gets the same event list, rebuilt as new `SwimEvent` objects. With meet
        /// type 1 and two sessions, that is 11 events × 8 heats = 88 heats per session. On the
        /// first use of the static counter in a process, the second session's races start at number
        /// 89.
        /// </summary>
        public static SwimMeet GetMeet(int meetType, int sessionCount, SwimmingSettings settings, bool includeSplits, bool turnOffSomeLanes)
        {
            var meet = new SwimMeet();

            // Two teams of exactly 20 athletes each, since lower and upper are both 20, make 40
            // athletes. They are flattened into one list shared by all events.
            var teams = GetTeams(2, 20, 20);
            var athletes = teams.SelectMany(t => t.Athletes).ToList();
            meet.Teams.AddRange(teams);

            for (int i = 0; i < sessionCount; i++)
            {
                // `StartTime` moves forward by i days plus i hours. Session 1 starts now, and
                // session 2 starts a day and an hour later.
                Session session = new Session
                {
                    SessionNumber = i + 1,
                    StartTime = DateTime.Now.AddDays(i).AddHours(i),
                    SerialCourseConfigIdsString = "1,0,0,0",
                    Settings = new SessionSpecificSettings
                    {
                        PoolUnit = settings.DefaultPoolUnit,
                        PoolLength = settings.DefaultPoolLength,
                        FirstLane = settings.DefaultFirstLane,
                        AlwaysOffLanesString = settings.DefaultAlwaysOffLanesString,
                        TimingResolution = settings.TimingResolution,
                        PadDelayAtStart = settings.PadDelayAtStart,
                        NearEndPadDelay = settings.NearEndPadDelay,
                        FarEndPadDelay = settings.FarEndPadDelay,
                        RelayJudgingInterval = settings.RelayJudgingInterval,
                        BackupComparisonInterval = settings.BackupComparisonInterval,
                        BackupButtonAdjustment = settings.BackupButtonAdjustment,
                        NearEndPrimaryFinish = settings.NearEndPrimaryFinish,
                        FarEndPrimaryFinish = settings.FarEndPrimaryFinish,
                        NearEndRelayJudgingDevice = settings.NearEndRelayJudgingDevice,
                        FarEndRelayJudgingDevice = settings.FarEndRelayJudgingDevice,
                        OddLengthRaceStartEnd = settings.OddLengthRaceStartEnd,
                        EvenLengthRaceStartEnd = settings.EvenLengthRaceStartEnd,
                        RecordBackupSplits = settings.RecordBackupSplits,
                        PromoteInputsFarEnd = settings.PromoteInputsFarEnd,
                        PromoteInputsNearEnd = settings.PromoteInputsNearEnd,
                        SplitDisplayTime1 = settings.SplitDisplayTime1,
                        SplitDisplayTime2 = settings.SplitDisplayTime2,
                        PostIntermediatePlaces = settings.PostIntermediatePlaces,
                        ScoreboardSplits = settings.ScoreboardSplits,
                        ShowStartReactionTimes = settings.ShowStartReactionTimes,
                        AutomaticallyAdjustLaneMalfunction = settings.AutomaticallyAdjustLaneMalfunction,
                        ScoreboardMappings = new CommonData.BaseClasses.NotifyingObservableCollection<SessionSpecificScoreboardMapping>(
                            settings.ScoreboardMappings.Select(m => m.CloneSessionSpecifc())),
                        DisableStartReactionForBackstroke = settings.DisableStartReactionForBackstroke,
                        ClearLanesOnNextRace = settings.ClearLanesOnNextRace,
                        EmulateTenLaneNumber = settings.EmulateTenLaneNumber,
                        LengthsCountDirection = settings.LengthsCountDirection,
                        ModuleOrder = settings.ModuleOrder,
                        ModulesUsed = settings.ModulesUsed,
                        Use24HourClock = settings.Use24HourClock,
                        ShowSecondsOnTimeOfDay = settings.ShowSecondsOnTimeOfDay,
                        NameCasing = settings.NameCasing,
                        NameFormat = settings.NameFormat,
                        RecordFlag = settings.RecordFlag,
                        ScoreboardIntensity = settings.ScoreboardIntensity,
                        ScoreboardPhasingTime = new TimeSpan(0, 0, 1),
                        ScoreboardPhasingEnabled = false,
                        ScoreboardSingleLineStepTime = new TimeSpan(0, 0, 1),
                        ScoreboardSingleLineIncludePlaceOrder = true,
                        ScoreboardSingleLineStepCount = 1,
                        MissedTouchWarning = settings.MissedTouchWarning,
                        ScoreboardDisplayForDq = ScoreboardDisplayForDq.DisplayDq,
                        ScoreboardDisplayForMissedFinish = ScoreboardDisplayForMissedFinish.DisplayInCycle,
                        BlankRunningTime = BlankRunningTime.NoBlanking,
                        SkipBlanksWhilePhasing = false,
                        KeepTimesOnBoardForOffLanesAfterReset = true,
                        DefaultFarEndOptions = DefaultFarEndOptions.FarEnd,
                        DefaultFarEndRelay = true,
                        DefaultFarEndMaxRaceDistance = 100,
                        PerCourseLaneMappings = new List<PerCourseLaneMapping>
                            {
                                new PerCourseLaneMapping
                                    {
                                        // All four courses get identical lane counts and near- and
                                        // far-end lane mappings taken from the defaults.
                                        CourseId = 1,
                                        LanesInPool = settings.DefaultLanesInPool,
                                        NearEndLaneMapping = settings.DefaultLaneMapping,
                                        FarEndLaneMapping = settings.DefaultFarEndLaneMapping
                                    },
                                new PerCourseLaneMapping
                                    {
                                        CourseId = 2,
                                        LanesInPool = settings.DefaultLanesInPool,
                                        NearEndLaneMapping = settings.DefaultLaneMapping,
                                        FarEndLaneMapping = settings.DefaultFarEndLaneMapping
                                    },
                                new PerCourseLaneMapping
                                    {
                                        CourseId = 3,
                                        LanesInPool = settings.DefaultLanesInPool,
                                        NearEndLaneMapping = settings.DefaultLaneMapping,
                                        FarEndLaneMapping = settings.DefaultFarEndLaneMapping
                                    },
                                new PerCourseLaneMapping
                                    {
                                        CourseId = 4,
                                        LanesInPool = settings.DefaultLanesInPool,
                                        NearEndLaneMapping = settings.DefaultLaneMapping,
                                        FarEndLaneMapping = settings.DefaultFarEndLaneMapping
                                    }
                            },
                        UseChampionshipSeedingForMmData = false,
                        EventSkipMode = SessionEventSkipMode.NoSkip
                    }
                };

                // The session is added before its events are built; events are then appended to
                // it.
                meet.Sessions.Add(session);

                // The dictionary lookup is repeated for each session and throws if `meetType` is
                // not in the table.
                var events = _eventTypes[meetType];
                for (int j = 0; j < events.Count; j++)
                {
                    var evtType = events[j];
                    // Each event gets 8 heats of 10 lanes, and its event number is its 1-based
                    // position in the list. The far-end flag is true for races of 100 or less or
                    // for relays. For example, a 50 free gets true and a non-relay 200 free gets
                    // false.
                    var evt = EventGenerator.GetEvent(j + 1, 8, 10, evtType.Gender, evtType.Distance, evtType.Stroke, evtType.IsRelay, evtType.Distance <= 100 || evtType.IsRelay, athletes, includeSplits, turnOffSomeLanes);
                    // `RaceOptions` is set again from the same condition: `BusyPool` when distance
                    // is 100 or less or the event is a relay, otherwise `None`.
                    evt.RaceOptions = evtType.Distance <= 100 || evtType.IsRelay ? RaceOptions.BusyPool : RaceOptions.None;
                    // Order matches the event number, so events run in table order.
                    evt.Order = j + 1;

                    session.Events.Add(evt);
                }

            }
            return meet;
        }

        /// <summary>
        /// Each team gets a random name and an abbreviation derived from it, then a random number
        /// of athletes.
        /// </summary>
        public static IList<Team> GetTeams(int teamCount, int lowerAthleteCount, int upperAthleteCount)
        {
            var teams = new List<Team>(teamCount);
            for (int i = 0; i < teamCount; i++)
            {
                string name = NameGenerator.GetRandomTeamName();

                Team team = new Team { FullName = name, Abbreviation = NameGenerator.GetTeamAbbrev(name) };

                // The upper bound is raised by one because `Random.Next` excludes its maximum, so
                // both bounds can occur. For example, 18 to 20 gives 18, 19 or 20. A lower bound
                // more than one above the upper bound makes `Next` throw.
                int numAthletes = _random.Next(lowerAthleteCount, upperAthleteCount + 1);
                for (int j = 0; j < numAthletes; j++)
                {
                    Gender athleteGender;
                    // The gender is returned through the out parameter alongside the name pair, so
                    // each athlete's gender follows the name drawn.
                    var n = NameGenerator.GetRandomName(out athleteGender);
                    var athlete = new Athlete { GivenName = n.Item1, FamilyName = n.Item2, Gender = athleteGender, Team = team };
                    team.Athletes.Add(athlete);
                }

                teams.Add(team);
            }

            return teams;
        }
    }
}
