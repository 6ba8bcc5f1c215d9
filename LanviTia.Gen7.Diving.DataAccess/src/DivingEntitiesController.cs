/*
 * Keeps the diving database in step with the meet-management feed. Initialize must run first: it
 * migrates the database through a resolved repository, seeds a sample meet and default scoreboard
 * mappings when those tables are empty, and only then subscribes to the feed's two events. For
 * each received event, the handler attaches it to the current meet or to a newly created one. It
 * matches every diver and synchro partner to an existing team and athlete by accent-insensitive
 * name and creates the missing ones. It then numbers the event after the meet's highest, saves it
 * and publishes the result through the Prism event aggregator; a feed start is forwarded as its
 * own aggregator event.
 */
using Microsoft.Extensions.Logging;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.FakeData;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;
using MoreLinq;
using Prism.Events;
using Prism.Ioc;
using System;

using System.Diagnostics;
using System.Linq;

using LanviTia.Gen7.Diving.DataAccess.Helpers;

namespace LanviTia.Gen7.Diving.DataAccess
{
    public class DivingEntitiesController : IDivingEntitiesController
    {

        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILogger<DivingEntitiesController> _logger;
        /// <summary>
        /// Assigned in Initialize, which also subscribes to its two events; null until then.
        /// </summary>
        private IDivingMeetManagement _divingMeetManagement;

        /// <summary>
        /// Set by the first Dispose(bool) call, so Shutdown runs at most once.
        /// </summary>
        private bool _isDisposed;

        public DivingEntitiesController(IEventAggregator eventAggregator, IContainerProvider containerProvider, ILogger<DivingEntitiesController> logger)
        {
            _eventAggregator = eventAggregator;
            _containerProvider = containerProvider;
            _logger = logger;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns true on every path that does not throw; the repository is disposed before the
        /// feed subscriptions are added.
        /// </summary>
        public bool Initialize(IDivingMeetManagement divingMeetManagement, string dataDir = null)
        {
            _divingMeetManagement = divingMeetManagement;

            _logger?.LogInformation("ProgramDataDirectory: " + ApplicationConstants.ProgramDataDirectory);

            using (var repository = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                repository.Initialize();

                if (!repository.Any<DivingMeet>())
                {
                    // if database is first created, then let's generate a fake meet.
                    var meet = MeetGenerator.GetMeetWithoutEvents(MeetGenerator.GetTeams(10, 10, 20));
                    // The meet is saved before sample events are attached, then Update marks it
                    // Modified and saves again.
                    repository.Add(meet);
                    MeetGenerator.FillMeetWithSampleEvents(meet);
                    repository.Update(meet);
                }

                if (!repository.Any<ScoreboardMapping>())
                {
                    var mappings = ScoreboardDefaults.DefaultMappings;
                    // Every default mapping is tied to settings row 1 before the batch insert.
                    mappings.ForEach(m => m.SwimmingSettingsId = 1);
                    repository.AddRange(mappings);
                }
            }

            // Subscribing after migration and seeding means no handler runs before the schema
            // exists.
            _divingMeetManagement.NewEventReceived += DivingMeetManagementOnNewEventReceived;
            _divingMeetManagement.NewEventStarted += DivingMeetManagementOnNewEventStarted;

            return true;
        }

        public void Shutdown()
        {}

        private void Dispose(bool disposing)
        {
            // The finalizer passes false, so Shutdown only runs from an explicit Dispose, and only
            // the first time.
            if (!_isDisposed && disposing)
            {
                Shutdown();
            }
            _isDisposed = true;
        }

        /// <summary>
        /// Runs for each event the feed parses. Each call resolves its own repository and disposes
        /// it on exit. Every repository Add saves at once, so teams created for one diver are
        /// already in the database when later divers are matched.
        /// </summary>
        private void DivingMeetManagementOnNewEventReceived(object sender, MeetManagementReceivedEventArgs args)
        {
            // It is possible that our socket/serial/arduino/fake loop can get things wrong but still send along info we could use.
            if (args.DivingEvent == null)
            {
                // With no event to store, the failure code and protocol version are still
                // forwarded, and the names-wrong flag is sent as false.
                _eventAggregator.GetEvent<NewEventReceivedEvent>().Publish((args.DivingEvent, args.IncomingDataFailure, false, args.ProtocolVersion));
                return;
            }

            var timer = new Stopwatch();

            using (var repository = _containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                // Both null and 0 mean no meet is selected, so a placeholder meet is created and
                // saved to hold the event.
                if (DataAccessHelpers.CurrentMeetId == null || DataAccessHelpers.CurrentMeetId == 0)
                {
                    var meet = new DivingMeet { Title = "New Meet", StartDate = DateTime.Now };
                    repository.Add(meet);
                    args.DivingEvent.DivingMeet = meet;
                }
                else
                {
                    // Loads the current meet with its events and its teams' athletes, so the
                    // matching below and the event-number calculation see them.
                    args.DivingEvent.DivingMeet = repository.GetSingle<DivingMeet>(d => d.Id == DataAccessHelpers.CurrentMeetId, nameof(DivingMeet.EventsDb), $"{nameof(DivingMeet.Teams)}.{nameof(Team.AthletesDb)}");
                }

                var numberOfTeamsAddedThisTime = 0;
                var numberOfAthleteAddedThisTime = 0;
                timer.Restart();
                // Snapshot of the meet's athletes taken before the loop; athletes added below are
                // not appended to it.
                var athletes = args.DivingEvent.DivingMeet.Teams.SelectMany(t => t.Athletes).ToList();
                timer.Stop();

                timer.Restart();
                // Teams are matched by accent-insensitive name within this meet through
                // GetSingleLocal, which filters in memory. Athletes are matched by
                // accent-insensitive screen name and team id. A match replaces the incoming
                // object, so the event points at the stored row.
                foreach (var diver in args.DivingEvent.Divers)
                {
                    // Find Team if it exists
                    var foundTeam = repository.GetSingleLocal<Team>(t => t.Name.EqualsIgnoringAccents(diver.Athlete.Team.Name) && t.DivingMeetId == args.DivingEvent.DivingMeet.Id);
                    if (foundTeam == null)
                    {
                        foundTeam = new Team
                        {
                            Name = diver.Athlete.Team.Name,
                            Abbreviation = diver.Athlete.Team.Abbreviation,
                            DivingMeet = args.DivingEvent.DivingMeet
                        };
                        // Counted in TeamsAdded; Add saves at once, so the next diver's lookup
                        // finds this team.
                        repository.Add(foundTeam);
                        ++numberOfTeamsAddedThisTime;
                    }
                    // nothing from Immersive Express has an id.
                    var foundAthlete = athletes.FirstOrDefault(a => a.GetNameForScreen().EqualsIgnoringAccents(diver.Athlete.GetNameForScreen()) &&  a.Team?.Id == foundTeam.Id);
                    if (foundAthlete == null)
                    {
                        // The incoming athlete object is kept and stored under the matched or new
                        // team.
                        diver.Athlete.Team = foundTeam;
                        repository.Add(diver.Athlete);
                        ++numberOfAthleteAddedThisTime;

                    }
                    else
                    {
                        diver.Athlete = foundAthlete;
                    }

                    // do the synchro athlete right away.
                    if (args.DivingEvent.IsSynchro && diver.SynchroAthlete != null)
                    {

                        // Find Team if it exists
                        var foundSynchroTeam = repository.GetSingleLocal<Team>(t => t.Name.EqualsIgnoringAccents(diver.SynchroAthlete.Team.Name) && t.DivingMeetId == args.DivingEvent.DivingMeet.Id);
                        // The partner goes through the same team and athlete matching, and its
                        // additions count toward the same totals.
                        if (foundSynchroTeam == null)
                        {
                            foundSynchroTeam = new Team
                            {
                                Name = diver.SynchroAthlete.Team.Name,
                                Abbreviation = diver.SynchroAthlete.Team.Abbreviation,
                                DivingMeet = args.DivingEvent.DivingMeet
                            };
                            repository.Add(foundSynchroTeam);
                            ++numberOfTeamsAddedThisTime;
                        }
                        // nothing from Immersive Express has an id.
                        var foundSynchroAthlete = athletes.FirstOrDefault(a => a.GetNameForScreen().EqualsIgnoringAccents(diver.SynchroAthlete.GetNameForScreen()) &&  a.Team?.Id == foundSynchroTeam.Id);
                        if (foundSynchroAthlete == null)
                        {
                            diver.SynchroAthlete.Team = foundSynchroTeam;
                            repository.Add(diver.SynchroAthlete);
                            ++numberOfAthleteAddedThisTime;

                        }
                        else
                        {
                            diver.SynchroAthlete = foundSynchroAthlete;
                        }
                    }
                }
                timer.Stop();
                timer.Restart();
                // Max runs over the meet's nullable event numbers: events numbered 1 to 4 give 5.
                // With no events Max is null, null+1 stays null, and ?? gives 1.
                var maxEventNumber = args.DivingEvent.DivingMeet.Events.Max(e => e.EventNumber)+1 ?? 1;
                args.DivingEvent.EventNumber = maxEventNumber;
                repository.Add(args.DivingEvent); // add the event after everything else!!
                timer.Stop();

                // The counts are written onto the args instance the feed raised.
                args.AthletesAdded = numberOfAthleteAddedThisTime;
                args.TeamsAdded = numberOfTeamsAddedThisTime;

                // On success the failure code is sent as None, whatever args carried.
                _eventAggregator.GetEvent<NewEventReceivedEvent>().Publish((args.DivingEvent, IncomingDataFailure.None, args.AreNamesWrong, args.ProtocolVersion));
            }
        }

        /// <summary>
        /// Forwards the feed's start signal with no payload.
        /// </summary>
        private void DivingMeetManagementOnNewEventStarted(object sender, EventArgs eventArgs)
        {
            _eventAggregator.GetEvent<IncomingDataStartedEvent>().Publish();
        }

        /// <summary>
        /// Runs only if Dispose was never called, and passes false, so Shutdown is skipped.
        /// </summary>
        ~DivingEntitiesController()
        {
            Dispose(false);
        }
    }
}
