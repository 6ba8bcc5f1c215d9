/*
 * Integration tests for the diving data layer, run against a real database in a temporary folder.
 * Each test writes through one repository, disposes it and reads through a new one, so the checks
 * see stored data rather than objects still held in memory. The static constructor sets the
 * process-wide base directory before any test runs. The last test drives the entities controller
 * through a fake meet-management line and then checks the database it seeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.FakeData;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;
using Xunit;

namespace Diving.Tests;

/// <summary>
/// The program's database lives under ApplicationConstants.BaseDirectory, a process-wide
/// setting, so these tests share one temporary base and run one after the other.
/// </summary>
[Collection("ProgramDatabase")]
public class DataTests
{
    /// <summary>
    /// The GUID in "N" format adds 32 hex digits with no hyphens, so each test run gets its own
    /// folder and never opens a database left by an earlier run.
    /// </summary>
    private static readonly string BaseDirectory = Path.Combine(Path.GetTempPath(), "diving-tests-" + Guid.NewGuid().ToString("N"));

    static DataTests()
    {
#pragma warning disable CS0618
        // The base is assigned before the next line reads ProgramDataDirectory, so the folder
        // created there is read after the change.
        ApplicationConstants.BaseDirectory = BaseDirectory;
        Directory.CreateDirectory(ApplicationConstants.ProgramDataDirectory);
#pragma warning restore CS0618
    }

    private static DivingRepository NewRepository() => new(NullLogger<DivingRepository>.Instance);

    /// <summary>
    /// Every diver gets one dive and the same team. RecvdOrder follows the order of the names, so
    /// ("Ann Lee", "Bo Kim") gives 1 and 2, and the first test expects the first name to end up
    /// with Order 1 after SetDiverOrder.
    /// </summary>
    private static DivingEvent NewEvent(int number, params string[] divers)
    {
        var evt = new DivingEvent
        {
            EventNumber = number, EventGender = Gender.Girls, EventType = EventType.OneMeter, DivingBoard = DivingBoard.OneMeter,
            NumberOfRounds = 1, JudgePattern = new JudgePattern(), Referee = new Judge(), AsstReferee = new Judge()
        };
        // The pattern is initialized before any Dive is built from it in the loop below.
        evt.JudgePattern.Initialize();
        var team = new Team { Name = "Lakeside", Abbreviation = "LKS" };
        foreach (var name in divers)
        {
            var diver = new Diver { Athlete = new Athlete { Name = name, Team = team }, RecvdOrder = evt.Divers.Count + 1 };
            diver.Dives.Add(new Dive(evt.JudgePattern) { Order = 1, DiveNumber = "103C", DegreeOfDifficulty = 1.6m });
            evt.Divers.Add(diver);
        }
        evt.SetDiverOrder(DiverOrder.RecvdOrder);
        return evt;
    }

    [Fact]
    public void MeetWithEventDiversAndDivesIsSavedAndReadBack()
    {
        int meetId;
        using (var repository = NewRepository())
        {
            repository.Initialize();
            var meet = new DivingMeet { Title = "County Finals", StartDate = new DateTime(2024, 3, 2) };
            var evt = NewEvent(1, "Ann Lee", "Bo Kim");
            var team = evt.Divers[0].Athlete.Team;
            team.DivingMeet = meet;
            meet.Teams.Add(team);
            evt.DivingMeet = meet;
            meet.Events.Add(evt);
            var dive = evt.Divers[0].Dives[0];
            foreach (var award in dive.FilteredAwards)
            {
                // Award and OriginalAward are both set, so the score is computed from the same 6.5
                // whichever value the scoring reads.
                award.Award = award.OriginalAward = 6.5m;
            }
            dive.CalculateScore();
            repository.Add(meet);
            meetId = meet.Id;
        }

        // A second repository instance makes the read below load from storage.
        using (var repository = NewRepository())
        {
            // The include paths name the Db navigation collections so that events, divers, dives,
            // awards, athletes, teams and judge types are all loaded in one query.
            var meet = repository.GetSingle<DivingMeet>(m => m.Id == meetId, "EventsDb.DiversDb.DivesDb.AwardsDb", "EventsDb.DiversDb.Athlete.Team", "EventsDb.JudgePattern.JudgeTypes");
            var evt = Assert.Single(meet.Events);
            Assert.Equal(new[] { "Ann Lee", "Bo Kim" }, evt.Divers.OrderBy(d => d.Order).Select(d => d.Athlete.Name));
            var dive = evt.Divers.Single(d => d.Order == 1).Dives.Single();
            Assert.Equal(JudgePattern.MaxJudges, dive.Awards.Count);
            Assert.Equal(31.2m, dive.Score);            // 6.5 x 3 x 1.6
            Assert.Equal(31.2m, evt.Divers.Single(d => d.Order == 1).TotalScore);
            Assert.Equal(2, dive.FilteredAwards.Count(a => a.CastOutStatus != CastOutStatus.None));
        }
    }

    [Fact]
    public void DeletingAJudgeWhoRefereesAnEventLeavesTheEventWithNoReferee()
    {
        int eventId;
        using (var repository = NewRepository())
        {
            repository.Initialize();
            var meet = new DivingMeet { Title = "Judges Night", StartDate = new DateTime(2024, 3, 9) };
            var evt = NewEvent(1, "Ed Fox");
            evt.DivingMeet = meet;
            meet.Events.Add(evt);
            repository.Add(meet);
            eventId = evt.Id;
            repository.Remove(evt.Referee);
            repository.Remove(evt.AsstReferee);
        }

        using (var repository = NewRepository())
        {
            // Referee and AsstReferee are included in the query, so a null here means the stored
            // reference was cleared, not merely left unloaded.
            var stored = repository.GetSingle<DivingEvent>(e => e.Id == eventId, "Referee", "AsstReferee");
            Assert.Null(stored.RefereeId);
            Assert.Null(stored.AsstReferee);
        }
    }

    /// <summary>
    /// Receive raises NewEventReceived at once on the calling thread, which lets the test push an
    /// incoming event without a real line. Every other member does nothing or reports success.
    /// </summary>
    private sealed class MeetManagementLine : IDivingMeetManagement
    {
        public event EventHandler<MeetManagementReceivedEventArgs> NewEventReceived;
        public event EventHandler<EventArgs> NewEventStarted;
        public string PortName { get; set; }
        public void Receive(MeetManagementReceivedEventArgs args) => NewEventReceived?.Invoke(this, args);
        public bool Initialize() => true;
        public bool SendDiveResult(Dive dive, bool isPresentation) => true;
        public void ProcessMeetManagementData(byte[] receivedData) { }
        public void Shutdown() { }
        public void Dispose() { }
    }

    [Fact]
    public void ControllerSeedsTheDatabaseAndFilesAMeetManagementEventAsTheNextEvent()
    {
        var container = new UnityContainerExtension();
        // Each resolve yields a fresh repository, matching how the tests open and dispose their
        // own.
        container.Register<IGenericRepository<DivingContext>>(() => NewRepository());
        var aggregator = new EventAggregator();
        var published = new List<(DivingEvent, IncomingDataFailure, bool, int)>();
        aggregator.GetEvent<NewEventReceivedEvent>().Subscribe(p => published.Add(p));
        using var controller = new DivingEntitiesController(aggregator, container, NullLogger<DivingEntitiesController>.Instance);
        var line = new MeetManagementLine();

        // Initialize is expected to seed the sample meet and the scoreboard mappings that are
        // checked just below.
        Assert.True(controller.Initialize(line));

        using (var repository = NewRepository())
        {
            var sample = repository.GetSingle<DivingMeet>(m => m.Title == MeetGenerator.SampleMeetTitle, "EventsDb");
            Assert.NotNull(sample);
            Assert.True(repository.Any<LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping>());
            // The incoming event is filed into whichever meet CurrentMeetId names, so it points at
            // the sample meet here.
            DataAccessHelpers.CurrentMeetId = sample.Id;
        }

        // The event is sent with number 0, and the checks below expect storage to give it the next
        // number after the meet's highest.
        var incoming = NewEvent(0, "Cy Park", "Di Moss");
        incoming.FromMeetManagement = true;
        line.Receive(new MeetManagementReceivedEventArgs { DivingEvent = incoming, ProtocolVersion = 4 });

        // Exactly one publish is expected by the time Receive returns, and it carries the protocol
        // version from the line.
        var (filed, failure, _, version) = Assert.Single(published);
        Assert.Equal(IncomingDataFailure.None, failure);
        Assert.Equal(4, version);
        using (var repository = NewRepository())
        {
            var meet = repository.GetSingle<DivingMeet>(m => m.Id == DataAccessHelpers.CurrentMeetId, "EventsDb.DiversDb.Athlete");
            var stored = meet.Events.Single(e => e.Id == filed.Id);
            Assert.Equal(meet.Events.Max(e => e.EventNumber), stored.EventNumber);
            Assert.Equal(3, stored.EventNumber);         // the sample meet holds events 1 and 2
            Assert.Equal(new[] { "Cy Park", "Di Moss" }, stored.Divers.OrderBy(d => d.Order).Select(d => d.Athlete.Name));
        }
        // CurrentMeetId is static, so it is reset to keep later tests from filing into this meet.
        DataAccessHelpers.CurrentMeetId = null;
    }
}
