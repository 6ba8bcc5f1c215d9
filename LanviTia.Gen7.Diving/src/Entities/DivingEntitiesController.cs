/*
 * Seeds the data store with a generated sample meet and default scoreboard mappings on first
 * start, then turns diving events raised by a meet-management source into stored records.
 * Initialize must run first: it keeps the source and subscribes the two handlers. For each
 * received event, every diver's athlete, and synchro partner if any, is matched against athletes
 * already in the current meet by accent-insensitive screen name and team name; unmatched athletes
 * are stored, with their team created when the meet lacks it. The event then gets the next event
 * number, is saved, and is published through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.FakeData;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;
using CommonServiceLocator;
using MoreLinq;
using Prism.Events;
using Unity;
using Unity.Attributes;

namespace LanviTia.Gen7.Diving.Entities
{
    public class DivingEntitiesController : IDivingEntitiesController
    {
        /// <summary>
        /// Not readonly because it is assigned in Initialize rather than the constructor.
        /// </summary>
        private IDivingMeetManagement _divingMeetManagement;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUnityContainer _container;
        private readonly IMyLoggerFacade _logger;
        private bool _isDisposed;

        /// <summary>
        /// Tells Unity to build the controller through this constructor.
        /// </summary>
        [InjectionConstructor]
        public DivingEntitiesController(IEventAggregator eventAggregator, IUnityContainer container, IMyLoggerFacade logger)
        {
            _eventAggregator = eventAggregator;
            _container = container;
            _logger = logger;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stores the source, seeds empty tables, then subscribes; returns true when it completes.
        /// </summary>
        public bool Initialize(IDivingMeetManagement divingMeetManagement, string dataDir = null)
        {
            _divingMeetManagement = divingMeetManagement;

            _logger?.Log($@"ProgramDataDirectory: {Constants.ProgramDataDirectory}");
            // The repository is resolved from the container, initialized before any query, and
            // disposed when the block ends.
            using (var genericRepository = _container.Resolve<IGenericRepository>())
            {
                genericRepository.Initialize();
                if (!genericRepository.Any<DivingMeet>())
                {
                    // The meet is added before it is filled with sample events, then saved again
                    // with Update.
                    var divingMeet = MeetGenerator.GetMeetWithoutEvents(MeetGenerator.GetTeams(10, 10, 20));
                    genericRepository.Add(divingMeet);
                    MeetGenerator.FillMeetWithSampleEvents(divingMeet);
                    genericRepository.Update(divingMeet);
                }

                if (!genericRepository.Any<ScoreboardMapping>())
                {
                    var defaultMappings = ScoreboardDefaults.DefaultMappings;
                    // Every default mapping gets SwimmingSettingsId 1 before the batch insert.
                    defaultMappings.ForEach(m => m.SwimmingSettingsId=1);
                    genericRepository.AddRange(defaultMappings);
                }
            }

            // Each call to Initialize adds another subscription, so calling it twice makes each
            // event handled twice.
            _divingMeetManagement.NewEventReceived += DivingMeetManagementOnNewEventReceived;
            _divingMeetManagement.NewEventStarted += DivingMeetManagementOnNewEventStarted;
            return true;
        }

        private void DivingMeetManagementOnNewEventStarted(object sender, EventArgs eventArgs)
        {
            // Forwards the start signal as a publish with no payload.
            _eventAggregator.GetEvent<IncomingDataStartedEvent>().Publish();
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Shutdown runs only on the first explicit Dispose; the finalizer path skips it, but both
        /// paths set the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_isDisposed && disposing)
            {
                Shutdown();
            }
            _isDisposed = true;
        }

        /// <summary>
        /// Runs only if Dispose was not called, since Dispose suppresses finalization.
        /// </summary>
        ~DivingEntitiesController()
        {
            Dispose(false);
        }

        private void DivingMeetManagementOnNewEventReceived(object sender, MeetManagementReceivedEventArgs args)
        {
            // With no event there is nothing to store, so subscribers get the null event with the
            // failure from the arguments and the handler stops.
            if (args.DivingEvent == null)
            {
                _eventAggregator.GetEvent<NewEventReceivedEvent>().Publish((args.DivingEvent, args.IncomingDataFailure));
                return;
            }

            var stopwatch = new Stopwatch();
            // ReSharper disable once AccessToDisposedClosure
            using (var genericRepository = ServiceLocator.Current.GetInstance<IGenericRepository>())
            {
                // get the meet we must add the dive to, make sure we add there
                if (DataAccessHelpers.CurrentMeetId == null || DataAccessHelpers.CurrentMeetId == 0)
                {
                    // A current meet id of null or 0 means no meet is selected, so a new meet
                    // titled "New Meet" is stored and used.
                    var divingMeet = new DivingMeet {Title = "New Meet", StartDate = DateTime.Now};
                    genericRepository.Add(divingMeet);
                    args.DivingEvent.DivingMeet = divingMeet;
                }
                else
                {
                    // Loads the selected meet by id, passing the two named paths along to the
                    // repository.
                    args.DivingEvent.DivingMeet = genericRepository.GetSingle<DivingMeet>(d => d.Id == DataAccessHelpers.CurrentMeetId,
                        "EventsDb", "Teams.AthletesDb");
                }

                var newTeams = 0;
                var newAthletes = 0;
                stopwatch.Restart();
                // The meet's athletes are flattened once so each diver is matched in memory
                // instead of by a query.
                var allAthletes = args.DivingEvent.DivingMeet.Teams.SelectMany(t => t.Athletes).ToList();

                stopwatch.Stop();
                stopwatch.Restart();

                foreach (var diver in args.DivingEvent.Divers)
                {
                    var findAthlete = diver.Athlete;

                    // First athlete whose screen name and team name both match ignoring accents,
                    // so an accented and an unaccented spelling count as the same athlete.
                    var foundAthlete = allAthletes.FirstOrDefault(a =>
                        a.GetNameForScreen().EqualsIgnoringAccents(findAthlete.GetNameForScreen()) &&
                        a.Team.Name.EqualsIgnoringAccents(findAthlete.Team.Name));

                    if (foundAthlete != null)
                    {
                        // Swapping in the stored instance makes the event refer to the existing
                        // record instead of a duplicate.
                        diver.Athlete = foundAthlete;
                    }
                    else
                    {
                        // The team search is limited to teams of this meet.
                        var foundTeam = genericRepository.GetSingle<Team>(t =>
                                            t.DivingMeetId == args.DivingEvent.DivingMeet.Id &&
                                            t.Name.EqualsIgnoringAccents(findAthlete.Team.Name));

                        if (foundTeam != null)
                        {
                            findAthlete.Team = foundTeam;
                        }
                        else
                        {
                            // The new team copies name and abbreviation from the incoming data and
                            // is tied to the meet; it is counted in newTeams.
                            var newTeam = new Team
                            {
                                Name = findAthlete.Team.Name,
                                Abbreviation = findAthlete.Team.Abbreviation,
                                DivingMeet = args.DivingEvent.DivingMeet
                            };
                            genericRepository.Add(newTeam);
                            findAthlete.Team = newTeam;
                            newTeams++;
                        }

                        // Added only after its team is set, so it points at a stored team.
                        genericRepository.Add(findAthlete);
                        newAthletes++;
                    }

                    // The partner goes through the same lookup, only for synchro events with a
                    // partner set; the team lookup here compares names exactly.
                    if (args.DivingEvent.IsSynchro)
                    {
                        findAthlete = diver.SynchroAthlete;
                        if (findAthlete != null)
                        {
                            foundAthlete = allAthletes.FirstOrDefault(a =>
                                a.GetNameForScreen().EqualsIgnoringAccents(findAthlete.GetNameForScreen()) &&
                                a.Team.Name.EqualsIgnoringAccents(findAthlete.Team.Name));

                            if (foundAthlete != null)
                            {
                                diver.SynchroAthlete = foundAthlete;
                            }
                            else
                            {
                                var foundTeam = genericRepository.GetSingle<Team>(t =>
                                    t.DivingMeetId == args.DivingEvent.DivingMeet.Id &&
                                    t.Name == findAthlete.Team.Name);

                                if (foundTeam != null)
                                {
                                    findAthlete.Team = foundTeam;
                                }
                                else
                                {
                                    var newTeam = new Team
                                    {
                                        Name = findAthlete.Team.Name,
                                        Abbreviation = findAthlete.Team.Abbreviation,
                                        DivingMeet = args.DivingEvent.DivingMeet
                                    };
                                    genericRepository.Add(newTeam);
                                    findAthlete.Team = newTeam;
                                    newTeams++;
                                }

                                genericRepository.Add(findAthlete);
                                newAthletes++;
                            }
                        }
                    }
                }
                stopwatch.Stop();
                stopwatch.Restart();

                // Next number is one past the meet's highest; with events numbered 3 and 7 this
                // gives 8, and with no events Max of the nullable values is null, so null + 1
                // stays null and ?? yields 1.
                args.DivingEvent.EventNumber = args.DivingEvent.DivingMeet.Events.Max(e => e.EventNumber) + 1 ?? 1;
                genericRepository.Add(args.DivingEvent);
                stopwatch.Stop();
                // Counts are written back onto the event arguments, where the code that raised the
                // event can read them after this handler returns.
                args.AthletesAdded = newAthletes;
                args.TeamsAdded = newTeams;

                // send after we are done with everything. 
                _eventAggregator.GetEvent<NewEventReceivedEvent>().Publish((args.DivingEvent, IncomingDataFailure.None));
            }
        }
    }
}
