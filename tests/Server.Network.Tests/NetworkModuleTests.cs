/*
 * The network module is run against a migrated SQLite database from SwimmingDatabaseFixture, a
 * Prism event aggregator, a Unity container and a DI scope factory, with server controllers and
 * settings played by Fake<T> proxies. The constructor registers the module's types and opens the
 * UDP service on a free loopback port. A UdpClient then sends packets to it and reads its replies,
 * while tests wait for Prism events for up to 10 seconds. Other tests call the controller and
 * context service directly. The database is shared by every test in the class, so it keeps rows
 * added by earlier tests.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using AutoMapper;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using LanviTia.Gen7.Swimming.NetworkModule;
using LanviTia.Gen7.Swimming.NetworkModule.Controllers.MeetManagement.V1;
using LanviTia.Gen7.Swimming.NetworkModule.Models.MeetManagement.V1;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;
using Unity;
using Xunit;

namespace Server.Network.Tests;

/// <summary>
/// An interface answered from a table of member names; members not in the table give default.
/// </summary>
public class Fake<T> : DispatchProxy where T : class
{
    /// <summary>
    /// With replaces this table right after Create, so each proxy answers from its own entries.
    /// </summary>
    private Dictionary<string, Func<object?[]?, object?>> _members = new();

    /// <summary>
    /// Duplicate names make ToDictionary throw ArgumentException.
    /// </summary>
    public static T With(params (string Name, Func<object?[]?, object?> Body)[] members)
    {
        // Create returns the proxy typed as T; the cast through object reaches the Fake instance
        // to set its table.
        var proxy = Create<T, Fake<T>>();
        ((Fake<T>)(object)proxy)._members = members.ToDictionary(m => m.Name, m => m.Body);
        return proxy;
    }

    protected override object? Invoke(MethodInfo? method, object?[]? args)
    {
        // Getters are looked up without their get_ prefix, so an "IsActive" entry answers the
        // IsActive property; overloads of one method share a single entry.
        var name = method!.Name.StartsWith("get_", StringComparison.Ordinal) ? method.Name[4..] : method.Name;
        // An unlisted member returns default for a value type (0, false) and null for reference
        // types and void, so Fake<IClientFunctions>.With() answers every call with defaults.
        return _members.TryGetValue(name, out var body) ? body(args)
            : method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
    }
}

/// <summary>
/// A migrated swimming database in a temp folder with one meet and two sessions.
/// </summary>
public sealed class SwimmingDatabaseFixture : IDisposable
{
    public SwimmingDatabaseFixture()
    {
        // BaseDirectory is static; a fresh GUID folder per fixture keeps runs from sharing a
        // database.
        SwimmingConstants.BaseDirectory = Path.Combine(Path.GetTempPath(), "server-network-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SwimmingConstants.ProgramDataDirectory);
        Repository = new SwimmingRepository(NullLogger<SwimmingRepository>.Instance);
        // Initialize runs before any Add, since the rows below go into its tables.
        Repository.Initialize();
        var meet = Repository.Add(new SwimMeet { Title = "Network meet" });
        // The settings row with Id 1 is loaded with its scoreboard mappings, and each session gets
        // its own session-specific copy.
        var settings = Repository.GetSingle<SwimmingSettings>(s => s.Id == 1, "ScoreboardMappings");
        // Only this first session is later reported as active; the second serves the inactive
        // cases.
        SessionId = Repository.Add(new Session { SwimMeetId = meet.Id, SessionNumber = 1, Settings = settings.GetSessionSpecificCopy() }).Id;
        OtherSessionId = Repository.Add(new Session { SwimMeetId = meet.Id, SessionNumber = 2, Settings = settings.GetSessionSpecificCopy() }).Id;
    }

    public SwimmingRepository Repository { get; }

    public int SessionId { get; }

    public int OtherSessionId { get; }

    public void Dispose()
    {
        Repository.Dispose();
        // Pooled SQLite connections can keep the database file open, which would make the
        // recursive delete fail.
        SqliteConnection.ClearAllPools();
        Directory.Delete(SwimmingConstants.BaseDirectory, recursive: true);
    }
}

/// <summary>
/// The network module's types as it registers them, on the server's container, with course 2 of two
/// active on the fixture's first session at event 12 heat 3; the UDP service is open on a free port and a
/// UdpClient plays the meet management program.
/// </summary>
public sealed class NetworkModuleTests : IClassFixture<SwimmingDatabaseFixture>, IDisposable
{
    private readonly SwimmingDatabaseFixture _db;
    private readonly EventAggregator _events = new();
    private readonly IServiceScopeFactory _scopes;
    private readonly IContainerExtension _container;
    private readonly NetworkModule _module;
    private readonly BaseMeetMgmtAlphaService _udp;
    /// <summary>
    /// Bound to loopback port 0 so the OS picks its port; the UDP service's replies are read from
    /// this client.
    /// </summary>
    private readonly UdpClient _meetManagement = new(new IPEndPoint(IPAddress.Loopback, 0));
    private readonly IPEndPoint _udpEndPoint;

    /// <summary>
    /// xUnit builds a new instance per test, so container, events and UDP service are fresh each
    /// time while the database fixture is shared.
    /// </summary>
    public NetworkModuleTests(SwimmingDatabaseFixture db)
    {
        _db = db;
        var course = Fake<IServerCourseController>.With(("IsActive", _ => true),
            ("CurrentEvent", _ => new SwimEvent { EventNumber = 12 }), ("CurrentHeat", _ => new SwimHeat { HeatNumber = 3 }));
        // Of the two courses only course 2 has a controller, and the one active session pairs
        // course 2 with the fixture's first session.
        var system = Fake<IServerSystemController>.With(("CourseCount", _ => 2),
            ("GetControllerForCourse", args => (int)args![0]! == 2 ? course : null),
            ("GetActiveSessions", _ => new[] { new ActiveSessionInfo(2, db.SessionId) }));

        // The context service is scoped and resolved from a scope; repository, events and system
        // controller are singletons.
        _scopes = new ServiceCollection()
            .AddSingleton<IGenericRepository<SwimmingContext>>(db.Repository)
            .AddSingleton<IEventAggregator>(_events)
            .AddSingleton(system)
            .AddMemoryCache()
            .AddLogging()
            .AddScoped<TimerSwimmingContextFunctionsService>()
            .BuildServiceProvider()
            .GetRequiredService<IServiceScopeFactory>();

        var unity = new UnityContainer();
        // The open generic registration answers any ILogger<T> with a NullLogger<T>.
        unity.RegisterType(typeof(ILogger<>), typeof(NullLogger<>));
        _container = new UnityContainerExtension(unity);
        _container.RegisterInstance<IEventAggregator>(_events);
        _container.RegisterInstance(system);
        _container.RegisterInstance(_scopes);
        _container.RegisterInstance(Fake<IServerDebugSettingsMonitor>.With());
        // ContainerLocator is static, so it is reset before pointing at this test's container, and
        // reset again in Dispose.
        ContainerLocator.ResetContainer();
        ContainerLocator.SetContainerExtension(() => _container);

        _module = (NetworkModule)_container.Resolve(typeof(NetworkModule));
        // RegisterTypes must run before the UDP service is resolved, since that service is taken
        // from the registrations it makes.
        _module.RegisterTypes(_container);

        int port;
        using (var probe = new UdpClient(0))
        {
            // The probe learns a free port and releases it on disposal, and that port is then
            // handed to the service.
            port = ((IPEndPoint)probe.Client.LocalEndPoint!).Port;
        }

        _udpEndPoint = new IPEndPoint(IPAddress.Loopback, port);
        _udp = (BaseMeetMgmtAlphaService)_container.Resolve(typeof(BaseMeetMgmtAlphaService));
        // The port is set before Open, which blocks here and must report true.
        _udp.ChangePort(port).Wait();
        Assert.True(_udp.Open().Result);
    }

    public void Dispose()
    {
        // The UDP service is disposed before the client that played meet management.
        _udp.Dispose();
        _meetManagement.Dispose();
        ContainerLocator.ResetContainer();
    }

    private static void Put(char[] packet, int offset, string text) => text.CopyTo(0, packet, offset, text.Length);

    /// <summary>
    /// WaitAsync throws TimeoutException after 10 s, so a missing publish fails the test instead of
    /// hanging it.
    /// </summary>
    private static async Task<T> Published<T>(Task<T> published) => await published.WaitAsync(TimeSpan.FromSeconds(10));

    private async Task<string> ReceivedByMeetManagement() =>
        Encoding.ASCII.GetString((await _meetManagement.ReceiveAsync().WaitAsync(TimeSpan.FromSeconds(10))).Buffer);

    [Fact]
    public async Task Start_list_packet_is_stored_for_the_active_session_after_asking_for_the_last_courses_heat()
    {
        var updated = new TaskCompletionSource<StartListUpdatedEventInfo>();
        // Subscribing before the send ensures the publish cannot be missed.
        _events.GetEvent<StartListUpdatedEvent>().Subscribe(updated.SetResult);
        // Start list format '1': title at 8, ten 38-character lanes from 116, event and heat at 496
        // and 499, 502 characters.
        var packet = Enumerable.Repeat(' ', 502).ToArray();
        packet[0] = '\r';
        Put(packet, 1, "001");
        Put(packet, 8, "Girls 100 Yard Freestyle");
        // Lane 2 starts at 116 + 38, the lane checked by LastName below.
        Put(packet, 116 + 38 + 1, "Smith, Anna");
        Put(packet, 496, " 12");
        Put(packet, 499, "  3");

        await _meetManagement.SendAsync(Encoding.ASCII.GetBytes(packet), _udpEndPoint);

        // A new sender is asked for the start list of each active course's heat, the last course too.
        Assert.Equal("\u0002012031\u0004", await ReceivedByMeetManagement());
        // The session comes from GetActiveSessions, and event and heat come from the packet.
        Assert.Equal(new StartListUpdatedEventInfo(_db.SessionId, 12, 3), await Published(updated.Task));
        var stored = _db.Repository.GetSingleReadOnly<StartList>(l => l.SessionId == _db.SessionId && l.EventNumber == 12, "Lanes");
        Assert.Equal(("Girls 100 Yard Freestyle", 3, 10), (stored.EventTitle, stored.HeatNumber, stored.Lanes.Count));
        Assert.Equal("Smith", stored.Lanes.Single(l => l.LaneNumber == 2).LastName);
    }

    [Fact]
    public async Task Complete_results_packet_is_published_as_CompleteResultsUpdatedEvent()
    {
        var published = new TaskCompletionSource<CompleteResultsUpdatedEventInfo>();
        _events.GetEvent<CompleteResultsUpdatedEvent>().Subscribe(published.SetResult);
        // Results format '6': round at 4, through heat at 5, title at 8, 70-character lines from 38
        // (rank, last name, first name, age, team, time), ended by 0x04.
        var packet = Enumerable.Repeat(' ', 38 + 70).ToArray();
        packet[0] = '\r';
        // This puts '6' at index 3, 'F' at 4, read as Finals, and "03" at 5, read as through heat
        // 3.
        Put(packet, 1, "006F03");
        Put(packet, 8, "Boys 50 Free");
        Put(packet, 38 + 2, "1");
        Put(packet, 38 + 3, "Jones");
        Put(packet, 38 + 23, "Bo");
        Put(packet, 38 + 43, "11");
        Put(packet, 38 + 45, "Sharks");
        Put(packet, 38 + 65, "25.31");

        // Unlike the start list, this packet needs the 0x04 after it.
        await _meetManagement.SendAsync(Encoding.ASCII.GetBytes(new string(packet) + "\u0004"), _udpEndPoint);

        var results = (await Published(published.Task)).Results;
        Assert.Equal(("Boys 50 Free", EventRound.Finals, 3), (results.Title, results.EventRound, results.ThroughHeat));
        Assert.Equal(new MeetMgmtEventResultsLine("1", "Jones", "Bo", "11", "Sharks", "25.31"), Assert.Single(results.ResultLines));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task Meet_management_start_lists_are_taken_only_for_an_active_session(bool active)
    {
        using var scope = _scopes.CreateScope();
        var controller = new MeetManagementController((IMapper)_container.Resolve(typeof(IMapper)),
            (IServerSystemController)_container.Resolve(typeof(IServerSystemController)),
            scope.ServiceProvider.GetRequiredService<TimerSwimmingContextFunctionsService>(), null!, null!,
            NullLogger<MeetManagementController>.Instance);
        // Event numbers 21 and 22 keep the two theory runs apart in the shared database.
        var (sessionId, eventNumber) = active ? (_db.SessionId, 21) : (_db.OtherSessionId, 22);

        var result = await controller.UpdateStartLists(sessionId, new[]
        {
            new MeetManagementStartListDto { EventNumber = eventNumber, HeatNumber = 1, EventTitle = "Mixed 200 Medley", Lanes = new[] { new MeetManagementStartListLaneDto { LaneNumber = 4, LastName = "Lee" } } }
        });

        // The active session's upload gets Ok and the other session's gets BadRequest.
        Assert.IsType(active ? typeof(OkResult) : typeof(BadRequestObjectResult), result);
        var stored = _db.Repository.GetSingleReadOnly<StartList>(l => l.EventNumber == eventNumber, "Lanes");
        // When the upload is rejected, stored is null and ?. makes the check false, matching
        // active.
        Assert.Equal(active, stored?.SessionId == sessionId && stored.Lanes.Single().LastName == "Lee");
    }

    [Fact]
    public async Task Athletes_of_a_team_are_read_with_the_requested_includes()
    {
        using var scope = _scopes.CreateScope();
        // The athlete, team and meet are added together, so TeamId is filled in by the Add.
        var athlete = _db.Repository.Add(new Athlete { GivenName = "Bo", FamilyName = "Kim", Team = new Team { FullName = "Sharks", SwimMeet = new SwimMeet { Title = "Teams" } } });

        var athletes = await scope.ServiceProvider.GetRequiredService<TimerSwimmingContextFunctionsService>().GetAthletesForTeamAsync(athlete.TeamId, "Team");

        Assert.Equal("Sharks", Assert.Single(athletes).Team?.FullName);
    }

    [Fact]
    public async Task Record_times_of_an_event_are_read_with_the_requested_includes()
    {
        using var scope = _scopes.CreateScope();
        // The record's event is placed in the inactive session, so reading it does not depend on
        // the active one.
        var record = _db.Repository.Add(new RecordTime { Code = "P", SwimEvent = new SwimEvent { SessionId = _db.OtherSessionId, EventNumber = 40 } });

        var records = await scope.ServiceProvider.GetRequiredService<TimerSwimmingContextFunctionsService>().GetRecordTimesForEventAsync(record.SwimEventId, "SwimEvent");

        Assert.Equal(40, Assert.Single(records).SwimEvent?.EventNumber);
    }

    [Fact]
    public async Task A_single_course_serial_controller_stores_timer_start_input_pool_1_whatever_pool_is_asked()
    {
        // A repository of its own: the fixture's tracks the settings row.
        using var repository = new SwimmingRepository(NullLogger<SwimmingRepository>.Instance);
        var service = new TimerSwimmingContextFunctionsService(null!, null!, repository, NullLogger<TimerSwimmingContextFunctionsService>.Instance, _events)
        {
            TimingControllerInterface = Fake<ITimingControllerInterface>.With(("BackplaneType", _ => BackplaneType.Serial), ("MaxSimultaneousCourses", _ => 1))
        };
        var settings = repository.GetSingleReadOnly<SwimmingSettings>(s => s.Id == 1);
        // Pool 2 is requested, but the stored value read back below must be 1.
        settings.TimerStartInputPool = 2;

        await service.UpdateSwimmingSettingsAsync(settings);

        Assert.Equal(1, repository.GetSingleReadOnly<SwimmingSettings>(s => s.Id == 1).TimerStartInputPool);
    }

    [Fact]
    public async Task Shutdown_closes_the_udp_service_that_was_opened()
    {
        // Shutdown runs on the module resolved in the constructor, whose registrations produced
        // _udp.
        await _module.OnShutdownAsync();

        Assert.False(_udp.IsOpen);
    }

    [Fact]
    public async Task A_settings_change_without_a_scope_factory_leaves_the_udp_service_as_it_was()
    {
        // These registrations replace the constructor's debug monitor, so the new module sees
        // DisableServerSideSerialInterface as true.
        _container.RegisterInstance(Fake<IServerDebugSettingsMonitor>.With(("CurrentSettings", _ => Fake<IServerDebugSettings>.With(("DisableServerSideSerialInterface", _ => true)))));
        _container.RegisterInstance(Fake<IClientFunctions>.With());
        // The third argument is null!, so this module has no scope factory.
        var module = new NetworkModule(NullLogger<NetworkModule>.Instance, _container, null!);
        await module.OnInitializedAsync(_container);

        // The settings change goes through the shared aggregator, which the constructor's UDP
        // service must ignore.
        _events.GetEvent<SwimmingSettingsChangedEvent>().Publish(new SwimmingSettingsChangedEventInfo(1, false, false, false));

        Assert.True(_udp.IsOpen);
    }
}
