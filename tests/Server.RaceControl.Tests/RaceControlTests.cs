/*
 * Runs the server's hardware and race control modules over a swimming database in a temporary
 * directory, then drives races through the timing simulator and checks times, places, published
 * events and the stored heat. StartServer seeds one meet, session and event, then registers and
 * initializes the modules in a new Unity container. StartHeatOnCourse1 adds course activation,
 * session choice and heat selection. The container locator and data directory are process-wide, so
 * tests run one at a time. Each race test ends by shutting down the race control module.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.HardwareModule;
using LanviTia.Gen7.Swimming.Logging.Helpers;
using LanviTia.Gen7.Swimming.RaceControlModule.Controllers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Models;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;
using Unity;
using Xunit;

// The container locator and the data directory are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Server.RaceControl.Tests;

public class RaceControlTests
{
    /// <summary>
    /// Runs once, before the first test. The "N" format gives a hyphen-free GUID, so each run gets
    /// its own directory. The data directory is created before any repository is opened.
    /// </summary>
    static RaceControlTests()
    {
        var dir = Path.Combine(Path.GetTempPath(), "gen7-race-tests-" + Guid.NewGuid().ToString("N"));
        SwimmingConstants.BaseDirectory = dir;
        Directory.CreateDirectory(SwimmingConstants.ProgramDataDirectory);
        LoggingHelpers.LogDirectory = Path.Combine(dir, "logs");
    }

    /// <summary>
    /// Registered in StartServer, so any module that resolves IHostEnvironment sees the environment
    /// name "Demo". The null file provider supplies no content files.
    /// </summary>
    private sealed class DemoEnvironment : IHostEnvironment
    {
        public string EnvironmentName { get; set; } = "Demo";
        public string ApplicationName { get; set; } = "Gen7Server";
        public string ContentRootPath { get; set; } = Path.GetTempPath();
        public IFileProvider ContentRootFileProvider { get; set; } = new NullFileProvider();
    }

    /// <summary>
    /// Converts seconds to a TimeSpan for both injected times and expected values; for example,
    /// S(29.5).Ticks is 295,000,000.
    /// </summary>
    private static TimeSpan S(double seconds) => TimeSpan.FromSeconds(seconds);

    /// <summary>
    /// The server's modules as the server start joins them: hardware (simulated in Demo), then race
    /// control, over a swimming database holding one meet, session (4 lanes on course 1) and a
    /// 100 m event in a 25 m pool, which setUp may change before they are stored.
    /// </summary>
    private static async Task<(UnityContainerExtension Container, IEventAggregator Events, int SessionId, int EventId)> StartServer(
        Action<SessionSpecificSettings, SwimEvent>? setUp = null)
    {
        // This collection only supplies a scope factory to the modules. The scoped registration
        // gives each scope its own SwimmingRepository.
        var services = new ServiceCollection();
        services.AddScoped<IGenericRepository<SwimmingContext>>(_ => new SwimmingRepository(NullLogger<SwimmingRepository>.Instance));
        var scopeFactory = services.BuildServiceProvider().GetRequiredService<IServiceScopeFactory>();

        int sessionId, eventId;
        // This seeding repository is disposed before the modules start. The modules reach the
        // database only through the scope factory registered below.
        using (var repository = new SwimmingRepository(NullLogger<SwimmingRepository>.Instance))
        {
            repository.Initialize();
            // Single throws unless exactly one mapping has course 1. Its 4 lanes are what the
            // first test reads back as LaneCount.
            var settings = repository.GetSingle<SwimmingSettings>(s => s.Id == 1, "ScoreboardMappings").GetSessionSpecificCopy();
            settings.PerCourseLaneMappings.Single(m => m.CourseId == 1).LanesInPool = 4;
            var meet = repository.Add(new SwimMeet { Title = "Race control" });
            var swimEvent = new SwimEvent
            {
                EventNumber = 1, Order = 1, Distance = 100, PoolLength = 25, PoolUnit = PoolUnit.Meters,
                Stroke = Stroke.Freestyle
            };
            // A near-end start is the default. setUp can replace it, as the far-end test does.
            swimEvent.StartEnd = TimingEventEnd.Near;
            // setUp runs before either Add, so its changes are stored. A null setUp keeps the
            // defaults.
            setUp?.Invoke(settings, swimEvent);
            var session = repository.Add(new Session { SwimMeetId = meet.Id, SessionNumber = 1, Settings = settings });
            // The session is added first because the event needs its generated Id.
            swimEvent.SessionId = session.Id;
            repository.Add(swimEvent);
            (sessionId, eventId) = (session.Id, swimEvent.Id);
        }

        var extension = new UnityContainerExtension();
        // ContainerLocator is reset and pointed at this call's container, so code using the
        // locator sees this test's registrations, not an earlier test's.
        ContainerLocator.ResetContainer();
        ContainerLocator.SetContainerExtension(() => extension);
        var events = new EventAggregator();
        extension.RegisterInstance<IEventAggregator>(events);
        extension.RegisterInstance<IHostEnvironment>(new DemoEnvironment());
        extension.RegisterInstance(scopeFactory);
        // The open-generic mapping lets any ILogger<T> resolve. With the null factory, all log
        // output is discarded.
        extension.Instance.RegisterInstance<ILoggerFactory>(NullLoggerFactory.Instance);
        extension.Instance.RegisterType(typeof(ILogger<>), typeof(Logger<>));

        // Both modules are resolved, then both register types, then both initialize. So every
        // registration exists before either module's initialization runs.
        var hardware = extension.Instance.Resolve<HardwareModule>();
        var raceControl = extension.Instance.Resolve<LanviTia.Gen7.Swimming.RaceControlModule.RaceControlModule>();
        hardware.RegisterTypes(extension);
        raceControl.RegisterTypes(extension);
        await hardware.OnInitializedAsync(extension);
        await raceControl.OnInitializedAsync(extension);
        return (extension, events, sessionId, eventId);
    }

    [Fact]
    public async Task A_simulated_race_gives_times_places_and_a_stored_heat()
    {
        var (container, events, sessionId, eventId) = await StartServer();
        var system = container.Resolve<IServerSystemController>();
        // The instance the network module may take before race control initializes is the one
        // race control initializes.
        Assert.Same(container.Resolve<ServerSystemController>(), system);
        Assert.Equal(1, system.CourseCount);

        // These lists record events published during the race for the checks after the finish and
        // the reset.
        var finished = new List<bool>();
        var resets = new List<RaceResetEventInfo>();
        var laneData = new List<LaneDataChangedEventInfo>();
        events.GetEvent<RaceFinishedEvent>().Subscribe(i => finished.Add(i.IsFinished));
        events.GetEvent<RaceResetEvent>().Subscribe(resets.Add);
        events.GetEvent<LaneDataChangedEvent>().Subscribe(laneData.Add);

        var course = system.GetControllerForCourse(1);
        await system.ActivateCourse(1);
        await course.CurrentSessionChanged(sessionId);
        // -1 selects the event's first heat, as the HeatNumber check below confirms.
        await course.ChangeEventHeatById(eventId, -1);
        Assert.Equal(4, course.LaneCount);
        Assert.Equal(1, course.CurrentHeat.HeatNumber);
        Assert.Equal(new ActiveSessionInfo(1, sessionId), Assert.Single(system.GetActiveSessions()));
        // With lane 3 off, its touches at 30.1 s and 63 s give it no time, place or splits.
        await course.SetLaneOnOff(3, false);

        // Start at the near end; each lane touches the near wall after 50 m and finishes there.
        var tci = container.Resolve<ITimingControllerInterface>();
        // The race starts at time 0. 100 m in a 25 m pool is 4 lengths, so lengths 2 and 4 end at
        // the near wall.
        await tci.SimulatorInjectStart(1, TimingEventEnd.Near, true, 0);
        Assert.True(course.IsRunning);
        async Task Touch(int lane, double seconds, TimingEventType type = TimingEventType.Pad) =>
            await tci.SimulatorInjectEvent(1, lane, TimingEventEnd.Near, type, true, S(seconds).Ticks);
        // Lane 1's split at 30 s is kept over its 40 s touch, as the length-2 check below shows.
        await Touch(2, 29.5);
        await Touch(1, 30);
        await Touch(3, 30.1);
        await Touch(4, 30.4);
        await Touch(1, 40); // within the 15 s pad delay: not a touch
        await Touch(2, 61);
        await Touch(1, 62);
        await Touch(3, 63);
        // Lane 4's pad misses the finish; its three backup buttons are pressed.
        await Touch(4, 63.1, TimingEventType.ButtonA);
        await Touch(4, 63.3, TimingEventType.ButtonB);
        // 63.2 s is both the middle value and the mean of the three presses, so this test cannot
        // tell which rule forms the backup.
        await Touch(4, 63.2, TimingEventType.ButtonC);

        // No finish has been published yet because lane 4 has no official time. Promoting its
        // backup completes the heat, and exactly one finished flag, true, follows.
        Assert.Empty(finished);
        var lane4 = await course.GetCurrentLaneData(4);
        Assert.Null(lane4.OfficialFinishTime);
        Assert.Equal(S(63.2), lane4.CalculatedBackupTime);
        await course.PromoteCalculatedBackup(4);
        Assert.Equal(new[] { true }, finished);

        var lanes = await Task.WhenAll(Enumerable.Range(1, 4).Select(course.GetCurrentLaneData));
        // Places follow official times: lane 2 (61 s) is first, lane 1 (62 s) second, lane 4 (63.2
        // s) third. Lane 3, which is off, gets neither a time nor a place.
        Assert.Equal(new TimeSpan?[] { S(62), S(61), null, S(63.2) }, lanes.Select(l => l.OfficialFinishTime));
        Assert.Equal(new int?[] { 2, 1, null, 3 }, lanes.Select(l => l.PlaceInHeatNumber));
        Assert.Equal(S(30), lanes[0].SplitTimes.Single(s => s.Length == 2).PadTime);
        Assert.Empty(lanes[2].SplitTimes);
        Assert.True(lanes[3].IsPromotedBackupTime);
        Assert.Contains(laneData, d => d.Lane.LaneNumber == 2 && d.Flag == LaneDataChangeFlag.Finish && d.Lane.OfficialFinishTime == S(61));

        // The reset stores the race and clears the course for the next one; lane 3 stays off.
        await course.ResetSaveAndCreateNewRace();
        Assert.False(course.IsRunning);
        var cleared = await course.GetCurrentLaneData(1);
        Assert.Null(cleared.OfficialFinishTime);
        Assert.Empty(cleared.SplitTimes);
        Assert.True(course.IsLaneOff(3));
        var reset = Assert.Single(resets);
        Assert.False(reset.PotentialFalseStart);
        Assert.Equal(course.LastSavedRaceId, reset.RaceId);

        using (var repository = new SwimmingRepository(NullLogger<SwimmingRepository>.Instance))
        {
            // The heat is read through a new repository, with lanes and splits included, to check
            // what was stored rather than what is in memory.
            var heat = repository.GetSingleReadOnly<SwimHeat>(h => h.Id == reset.RaceId, "Lanes.SplitTimes");
            Assert.True(heat.IsFinished);
            Assert.Equal((eventId, 1, 1), (heat.SwimEventId, heat.HeatNumber, heat.RaceNumber));
            var stored = heat.Lanes.OrderBy(l => l.LaneNumber).ToList();
            Assert.Equal(new TimeSpan?[] { S(62), S(61), null, S(63.2) }, stored.Select(l => l.OfficialFinishTime));
            Assert.Equal(new int?[] { 2, 1, null, 3 }, stored.Select(l => l.PlaceInHeatNumber));
            // Lane 2's stored length-2 split is its 29.5 s pad touch.
            Assert.Equal(S(29.5), stored[1].SplitTimes.Single(s => s.Length == 2).PadTime);
        }

        // Each race test shuts the module down before the next test builds a new container.
        await container.Resolve<LanviTia.Gen7.Swimming.RaceControlModule.RaceControlModule>().OnShutdownAsync();
    }

    /// <summary>
    /// StartServer, then course 1 active on the stored session with the event's first heat up.
    /// </summary>
    private static async Task<(UnityContainerExtension Container, IServerCourseController Course, ITimingControllerInterface Tci)> StartHeatOnCourse1(
        Action<SessionSpecificSettings, SwimEvent>? setUp = null)
    {
        var (container, _, sessionId, eventId) = await StartServer(setUp);
        var system = container.Resolve<IServerSystemController>();
        var course = system.GetControllerForCourse(1);
        await system.ActivateCourse(1);
        await course.CurrentSessionChanged(sessionId);
        await course.ChangeEventHeatById(eventId, -1);
        return (container, course, container.Resolve<ITimingControllerInterface>());
    }

    [Fact]
    public async Task A_race_from_a_button_finish_end_to_a_pad_finish_end_finishes_on_its_last_length()
    {
        // 75 m in a 25 m pool from the far end, whose primary finish is buttons, to the near end's pads.
        var (container, course, tci) = await StartHeatOnCourse1((settings, swimEvent) =>
        {
            // The far end, where this race starts, is set to finish on buttons. The race still
            // ends at the near end.
            settings.FarEndPrimaryFinish = FinishType.ButtonsWithoutSplits;
            swimEvent.Distance = 75;
            swimEvent.StartEnd = TimingEventEnd.Far;
        });

        // The near-end touch after the first length is a split; the one after the third is the finish.
        await tci.SimulatorInjectStart(1, TimingEventEnd.Far, true, 0);
        await tci.SimulatorInjectEvent(1, 1, TimingEventEnd.Near, TimingEventType.Pad, true, S(20).Ticks);
        // No far-end event is injected for length 2. The 50 s near-end pad is still taken as the
        // finish.
        await tci.SimulatorInjectEvent(1, 1, TimingEventEnd.Near, TimingEventType.Pad, true, S(50).Ticks);

        Assert.Equal(S(50), (await course.GetCurrentLaneData(1)).OfficialFinishTime);
        await container.Resolve<LanviTia.Gen7.Swimming.RaceControlModule.RaceControlModule>().OnShutdownAsync();
    }

    [Fact]
    public async Task A_pad_touch_after_a_promoted_backup_finish_is_kept_on_the_finish_split()
    {
        var (container, course, tci) = await StartHeatOnCourse1();

        // Lane 1's buttons finish it and the backup is promoted; its pad then registers late.
        await tci.SimulatorInjectStart(1, TimingEventEnd.Near, true, 0);
        // This pad touch ends length 2. The single button press at 61 s gives the backup time,
        // which promotion makes official.
        await tci.SimulatorInjectEvent(1, 1, TimingEventEnd.Near, TimingEventType.Pad, true, S(30).Ticks);
        await tci.SimulatorInjectEvent(1, 1, TimingEventEnd.Near, TimingEventType.ButtonA, true, S(61).Ticks);
        await course.PromoteCalculatedBackup(1);
        await tci.SimulatorInjectEvent(1, 1, TimingEventEnd.Near, TimingEventType.Pad, true, S(61.5).Ticks);

        var lane = await course.GetCurrentLaneData(1);
        // The late pad at 61.5 s does not replace the promoted 61 s time. It is recorded only as
        // the pad time of length 4, the finish split.
        Assert.Equal(S(61), lane.OfficialFinishTime);
        Assert.Equal(S(61.5), lane.SplitTimes.Single(s => s.Length == 4).PadTime);
        await container.Resolve<LanviTia.Gen7.Swimming.RaceControlModule.RaceControlModule>().OnShutdownAsync();
    }

    [Theory]
    [InlineData(BackplaneType.Serial, 2, 2)]
    [InlineData(BackplaneType.Legacy, 1, 1)]
    [InlineData(BackplaneType.None, 4, 1)]
    public void Courses_follow_the_backplane(BackplaneType backplane, int maxSimultaneous, int courses)
    {
        // A bare container with only the registrations the system controller uses here; no
        // database or modules are involved.
        var extension = new UnityContainerExtension();
        extension.RegisterInstance<IEventAggregator>(new EventAggregator());
        extension.RegisterInstance<IServiceScopeFactory>(new ServiceCollection().BuildServiceProvider().GetRequiredService<IServiceScopeFactory>());
        extension.Instance.RegisterInstance<ILoggerFactory>(NullLoggerFactory.Instance);
        extension.Instance.RegisterType(typeof(ILogger<>), typeof(Logger<>));
        // This registration lets course controllers be resolved from the container passed to the
        // system controller.
        extension.Register<IServerCourseController, ServerCourseController>();

        var system = new ServerSystemController(extension, NullLogger<ServerSystemController>.Instance);
        system.Initialize(backplane, maxSimultaneous);

        // Serial with 2 gives 2 courses, Legacy gives 1, and None gives 1 even when 4 are allowed.
        Assert.Equal(courses, system.CourseCount);
        // Courses are numbered from 1 up to the count. CourseId.Value throws if a controller has
        // no id. The next number returns null.
        Assert.Equal(Enumerable.Range(1, courses), Enumerable.Range(1, courses).Select(id => system.GetControllerForCourse(id).CourseId.Value));
        Assert.Null(system.GetControllerForCourse(courses + 1));
    }
}
