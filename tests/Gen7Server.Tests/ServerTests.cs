/*
 * Drives the in-process server from ServerFixture the way its clients do. Each test opens its own
 * SignalR connection to the timer hub and invokes hub methods by name, and two tests also call the
 * REST API with a bearer token from the Authenticate route. Notifications the server pushes are
 * caught by hub.On handlers that either complete a TaskCompletionSource or overwrite a captured
 * variable. The test then awaits those with WaitAsync or polls them with Eventually, both bounded
 * by Wait. All tests share one server through the class fixture, so each makes its own meet,
 * session or workout and works only with the ids it gets back.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Settings;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Xunit;

namespace Gen7Server.Tests;

/// <summary>
/// The started server driven as its clients drive it: the timer hub for race control and the meet
/// database, the REST API with its token.
/// </summary>
public class ServerTests(ServerFixture server) : IClassFixture<ServerFixture>
{
    /// <summary>
    /// Bounds every wait for a pushed notification, a polled condition or a slow hub call, so a
    /// step that never happens fails the test instead of hanging it.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Shorthand for times in seconds; fractional values keep their fraction, so S(31.25) is 31 s
    /// 250 ms.
    /// </summary>
    private static TimeSpan S(double seconds) => TimeSpan.FromSeconds(seconds);

    /// <summary>
    /// Polls condition every 50 ms. The deadline is checked only after a false result, so a
    /// condition already true passes at once. One still false after 30 s fails with "not reached: "
    /// followed by what, which the callers fill with the last status seen.
    /// </summary>
    private static async Task Eventually(Func<bool> condition, string what = "")
    {
        for (var until = DateTime.UtcNow + Wait; !condition(); await Task.Delay(50))
        {
            Assert.True(DateTime.UtcNow < until, "not reached: " + what);
        }
    }

    [Fact]
    public async Task A_simulated_race_on_course_1_is_timed_placed_and_stored()
    {
        await using var hub = await server.ConnectAsync();
        // RunContinuationsAsynchronously keeps the awaiting test code off the connection's
        // callback thread. TrySetResult in the handlers keeps the first notification and ignores
        // any repeat instead of throwing.
        var started = new TaskCompletionSource<RaceStartedEventInfo>(TaskCreationOptions.RunContinuationsAsynchronously);
        var finished = new TaskCompletionSource<RaceFinishedEventInfo>(TaskCreationOptions.RunContinuationsAsynchronously);
        var reset = new TaskCompletionSource<RaceResetEventInfo>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Lane updates come many times per race, so they are queued rather than caught once. A
        // ConcurrentQueue lets the callback thread add entries while Eventually enumerates them.
        var laneData = new ConcurrentQueue<LaneDataChangedEventInfo>();
        hub.On<RaceStartedEventInfo>("RaceStarted", info => started.TrySetResult(info));
        hub.On<RaceFinishedEventInfo>("RaceFinished", info => finished.TrySetResult(info));
        hub.On<RaceResetEventInfo>("RaceReset", info => reset.TrySetResult(info));
        hub.On<LaneDataChangedEventInfo>("LaneDataChanged", laneData.Enqueue);
        // The hub refuses course calls from connections not registered for that course (the next
        // test shows this), so registration comes before any course 1 call.
        Assert.True(await hub.InvokeAsync<bool>("RegisterControlForCourseAsync", new RegisterControlForCourseInfo(1)));

        // A meet, a session with three lanes on course 1, and a 50 m event in a 25 m pool started at
        // the near end; the heat is made when the course selects the event.
        var meet = await hub.InvokeAsync<SwimMeet>("AddSwimMeetAsync", new SwimMeet { Title = "Hub meet" });
        // The session's settings start from the server's settings, read with their scoreboard
        // mappings included, and it is the copy that is edited and stored with the session.
        var settings = (await hub.InvokeAsync<SwimmingSettings>("GetSwimmingSettingsAsync", new[] { "ScoreboardMappings" })).GetSessionSpecificCopy();
        // Three lanes match the three pad touches injected below, after which the test expects
        // RaceFinished; Single throws if course 1 has no mapping or more than one.
        settings.PerCourseLaneMappings.Single(m => m.CourseId == 1).LanesInPool = 3;
        var session = await hub.InvokeAsync<Session>("AddSessionAsync", new Session { SessionNumber = 1, Settings = settings }, meet.Id);
        var swimEvent = await hub.InvokeAsync<SwimEvent>("AddSwimEventAsync", new SwimEvent
        {
            EventNumber = 1, Order = 1, Distance = 50, PoolLength = 25, PoolUnit = PoolUnit.Meters, Stroke = Stroke.Freestyle,
            StartEnd = TimingEventEnd.Near
        }, session.Id);
        // Order matters: the course is activated, then given the session, then the event and heat
        // 1, which is when the heat is made.
        await hub.InvokeAsync("ActivateCourseAsync", new ActivateCourseInfo(1));
        await hub.InvokeAsync("SetCurrentSessionAsync", new SetCurrentSessionInfo(1, session.Id));
        await hub.InvokeAsync("SetCurrentEventHeatAsync", new SetCurrentEventHeatInfo(1, swimEvent.Id, 1));
        // Reading the current heat back proves the selection took hold before any start is
        // injected.
        var heat = await hub.InvokeAsync<SwimHeat>("GetCurrentSwimHeatAsync", new GetCurrentSwimHeatInfo(1));
        Assert.Equal((swimEvent.Id, 1), (heat.SwimEventId, heat.HeatNumber));

        // A near-end start with zero offset on course 1. Pad touches are injected only after
        // RaceStarted for course 1 has come back.
        await hub.InvokeAsync("SimulatorInjectStartAsync", new SimulatorInjectStartInfo(TimingEventEnd.Near, true, TimeSpan.Zero, 1));
        Assert.Equal(1, (await started.Task.WaitAsync(Wait)).CourseId);
        // Touches come out of lane order: lane 2 at 30.5 s, lane 3 at 31.25 s, lane 1 at 32 s.
        // Placing by time then gives lane 2 first, lane 3 second and lane 1 third.
        foreach (var (lane, seconds) in new[] { (2, 30.5), (3, 31.25), (1, 32.0) })
        {
            await hub.InvokeAsync("SimulatorInjectEventAsync", new SimulatorInjectEventInfo(lane, TimingEventEnd.Near, TimingEventType.Pad, true, S(seconds), 1));
        }

        // Finish notifications are matched by Flag and counted per distinct lane number, so a lane
        // reported twice still counts once.
        Assert.True((await finished.Task.WaitAsync(Wait)).IsFinished);
        // Each notification is sent on its own thread, so the lanes' may come after the race's.
        await Eventually(() => laneData.Where(d => d.Flag == LaneDataChangeFlag.Finish).Select(d => d.Lane.LaneNumber).Distinct().Count() == 3);

        // The reset stores the race; its heat is read back from the meet database.
        await hub.InvokeAsync("CurrentCourseRequestResetAsync", new CurrentCourseRequestResetInfo(1));
        // RaceReset carries the id the race was stored under, and that id is then used as the swim
        // heat's id.
        var raceId = (await reset.Task.WaitAsync(Wait)).RaceId;
        // "Lanes" is passed as the include list so the heat comes back with its lanes.
        var stored = await hub.InvokeAsync<SwimHeat>("GetSwimHeatAsync", raceId, new[] { "Lanes" });
        Assert.True(stored.IsFinished);
        var lanes = stored.Lanes.OrderBy(l => l.LaneNumber).ToList();
        // Sorted by lane number 1, 2, 3, the official times are 32, 30.5 and 31.25 s: the injected
        // times, unchanged.
        Assert.Equal(new TimeSpan?[] { S(32), S(30.5), S(31.25) }, lanes.Select(l => l.OfficialFinishTime));
        // Places follow the times traced above: lane 1 third, lane 2 first, lane 3 second.
        Assert.Equal(new int?[] { 3, 1, 2 }, lanes.Select(l => l.PlaceInHeatNumber));
    }

    [Fact]
    public async Task A_call_for_a_course_the_connection_has_not_registered_for_is_refused()
    {
        await using var hub = await server.ConnectAsync();
        // Only course 1 is registered, so the course 2 query that follows must be refused.
        Assert.True(await hub.InvokeAsync<bool>("RegisterControlForCourseAsync", new RegisterControlForCourseInfo(1)));

        // The refusal arrives as a HubException thrown by InvokeAsync, and its message names the
        // course.
        var refused = await Assert.ThrowsAsync<HubException>(() => hub.InvokeAsync<SwimHeat>("GetCurrentSwimHeatAsync", new GetCurrentSwimHeatInfo(2)));
        Assert.Contains("Course 2 Not Registered", refused.Message);
    }

    [Fact]
    public async Task The_meet_management_api_opens_with_a_token_from_authenticate_only()
    {
        using var http = new HttpClient { BaseAddress = new Uri(server.BaseAddress) };
        // The route is asked three times: without a token, and then with the token got below.
        const string activeSessions = "api/v1/MeetManagement/GetActiveSessions";
        // Without a bearer token the API answers 401.
        Assert.Equal(HttpStatusCode.Unauthorized, (await http.GetAsync(activeSessions)).StatusCode);
        // A wrong client secret is refused with 401 too and gives no token.
        Assert.Equal(HttpStatusCode.Unauthorized,
            (await http.PostAsJsonAsync("Authenticate", new { ClientId = "MeetManagement", ClientSecret = "not the secret" })).StatusCode);

        var reply = await http.PostAsJsonAsync("Authenticate", new { ClientId = "MeetManagement", ClientSecret = server.MeetManagementSecret });
        // The reply body is a JSON object whose accessToken entry is the token; the indexer throws
        // if that entry is missing.
        var token = (await reply.Content.ReadFromJsonAsync<Dictionary<string, string>>())!["accessToken"];
        using var request = new HttpRequestMessage(HttpMethod.Get, activeSessions) { Headers = { Authorization = new AuthenticationHeaderValue("Bearer", token) } };
        var sessions = await http.SendAsync(request);
        Assert.Equal(HttpStatusCode.OK, sessions.StatusCode);
        // Only the start of the body is checked, so an empty session list also passes as long as
        // it is a JSON array.
        Assert.StartsWith("[", await sessions.Content.ReadAsStringAsync());

        // The server-info route the clients ask before they hold a token, read as they read it.
        var info = JsonConvert.DeserializeObject<ServerInfo>(await http.GetStringAsync("api/ServerInfo/GetServerInfo"), new SemanticVersionConverter());
        // The test expects the server started by the fixture to report the Legacy backplane.
        Assert.Equal(BackplaneType.Legacy, info!.BackplaneType);
    }

    /// <summary>
    /// The calls the pace clock program sends (HubTimerClient's PaceClock* methods), against the
    /// simulated scoreboard's pace clocks; the running set is followed through the status the server
    /// pushes to every client.
    /// </summary>
    [Fact]
    public async Task A_pace_clock_workout_is_made_run_stepped_stopped_and_read_back()
    {
        await using var hub = await server.ConnectAsync();
        // Local helper for a set of reps at a per-set time, so S(60) with 4 reps is four 60-second
        // reps.
        static PaceClockSet Set(short reps, int seconds) => new() { RepCount = reps, SetTime = S(seconds) };
        var workoutId = await hub.InvokeAsync<int>("PaceClockCreateNewWorkoutAsync", new PaceClockCreateNewWorkoutRequest("Morning", new DateTime(2026, 3, 2)));
        var sprint = await hub.InvokeAsync<int>("PaceClockAddGroupAsync", new PaceClockAddGroupRequest(workoutId,
            new PaceClockWorkoutGroup { Description = "Sprint", LaneNumbersString = "1,2", Sets = [Set(4, 60), Set(2, 90), Set(1, 120)] }));
        var distance = await hub.InvokeAsync<int>("PaceClockAddGroupAsync", new PaceClockAddGroupRequest(workoutId,
            new PaceClockWorkoutGroup { Description = "Distance", LaneNumbersString = "3", Sets = [Set(1, 600)] }));
        // The sprint group's set ids, in the order the server returns them. The steps below treat
        // that order as the set order, so sets[0] is the first set.
        var sets = (await hub.InvokeAsync<PaceClockWorkoutGroup>("PaceClockGetGroupAsync", new PaceClockGetGroupRequest(workoutId, sprint))).Sets.Select(set => set.Id).ToList();

        PaceClockGroupStatus? status = null;
        // Keeps the last pushed status for the sprint group. A push that lacks that group leaves
        // status as it was, through ?? status. The callback thread writes status while Eventually
        // reads it.
        hub.On<PaceClockWorkoutStatus>("PaceClockWorkoutStatusChanged", workout => status = workout.GroupStatus.FirstOrDefault(g => g.GroupId == sprint) ?? status);
        // Waits until the pushed status shows the given set in the given state. On timeout the
        // message carries the last status seen.
        Task Running(int setId, PaceClockWorkoutGroupState state = PaceClockWorkoutGroupState.Running) =>
            Eventually(() => status?.CurrentSetId == setId && status.WorkoutGroupState == state, $"set {setId} {state}, last {status}");

        // The workout is loaded before the clock is turned on and the group started.
        await hub.InvokeAsync("PaceClockLoadWorkoutAsync", new PaceClockLoadWorkoutRequest(workoutId, true));
        Assert.True(await hub.InvokeAsync<bool>("PaceClockEnableDisableAsync", new PaceClockEnableDisableRequest(true)));
        await hub.InvokeAsync("PaceClockStartGroupsAsync", new PaceClockStartGroupsRequest([sprint]));
        await Running(sets[0]);
        // Advance moves the sprint group from its first set to the second; reverse, two steps
        // later, moves it back.
        Assert.True(await hub.InvokeAsync<bool>("PaceClockAdvanceSetAsync", new PaceClockAdvanceSetRequest(sprint)));
        await Running(sets[1]);
        Assert.True(await hub.InvokeAsync<bool>("PaceClockReverseSetAsync", new PaceClockReverseSetRequest(sprint)));
        await Running(sets[0]);
        await hub.InvokeAsync("PaceClockStopGroupsAsync", new PaceClockStopGroupsRequest([sprint]));
        // After the stop the group still reports its first set, now in the Stopped state.
        await Running(sets[0], PaceClockWorkoutGroupState.Stopped);
        Assert.False(await hub.InvokeAsync<bool>("PaceClockEnableDisableAsync", new PaceClockEnableDisableRequest(false)));

        // The loaded workout stays current after the pace clock is turned off.
        Assert.Equal(workoutId, await hub.InvokeAsync<int>("PaceClockGetCurrentWorkoutIdAsync"));
        var workout = await hub.InvokeAsync<PaceClockWorkout>("PaceClockGetWorkoutAsync", new PaceClockGetWorkoutRequest(workoutId));
        Assert.Equal("Morning", workout.Description);
        // Groups are numbered 1 and 2 in the order they were added, with 3 and 1 sets, matching
        // what was sent.
        Assert.Equal(new[] { (sprint, (byte)1, "Sprint", 3), (distance, (byte)2, "Distance", 1) },
            workout.Groups.OrderBy(g => g.CurrentGroupNumber).Select(g => (g.Id, g.CurrentGroupNumber, g.Description, g.Sets.Count)));
    }

    [Fact]
    public async Task The_connected_devices_begin_with_the_server_entry_without_serial_bytes()
    {
        await using var hub = await server.ConnectAsync();
        var devices = await hub.InvokeAsync<List<Gen7DeviceNode>>("GetConnectedDevicesAsync");
        // The first entry is expected to be the server itself, with an empty serial number.
        Assert.Equal((ProductTypeGen7.TimerServer, ""), (devices[0].ProductType, devices[0].SerialNumber));
    }

    [Fact]
    public async Task An_athlete_update_is_stored()
    {
        await using var hub = await server.ConnectAsync();
        var meet = await hub.InvokeAsync<SwimMeet>("AddSwimMeetAsync", new SwimMeet { Title = "Athletes" });
        var team = await hub.InvokeAsync<Team>("AddTeamAsync", new Team { FullName = "Team", ShortName = "T", Abbreviation = "T" }, meet.Id);
        var athlete = await hub.InvokeAsync<Athlete>("AddAthleteAsync", new Athlete { GivenName = "Ada", FamilyName = "Lovelace" }, team.Id);
        athlete.GivenName = "Augusta Ada";
        // The update's returned athlete is not used; the change is checked by reading the athlete
        // again with no includes.
        await hub.InvokeAsync<Athlete>("UpdateAthleteAsync", athlete);
        Assert.Equal("Augusta Ada", (await hub.InvokeAsync<Athlete>("GetAthleteAsync", athlete.Id, Array.Empty<string>())).GivenName);
    }

    [Fact]
    public async Task An_event_sequence_without_custom_texts_is_uploaded_for_the_active_session()
    {
        await using var hub = await server.ConnectAsync();
        // Registration, course activation and the current session come first, since the upload
        // targets the active session.
        await hub.InvokeAsync<bool>("RegisterControlForCourseAsync", new RegisterControlForCourseInfo(1));
        var meet = await hub.InvokeAsync<SwimMeet>("AddSwimMeetAsync", new SwimMeet { Title = "Sequence" });
        var settings = (await hub.InvokeAsync<SwimmingSettings>("GetSwimmingSettingsAsync", new[] { "ScoreboardMappings" })).GetSessionSpecificCopy();
        var session = await hub.InvokeAsync<Session>("AddSessionAsync", new Session { SessionNumber = 1, Settings = settings }, meet.Id);
        await hub.InvokeAsync("ActivateCourseAsync", new ActivateCourseInfo(1));
        await hub.InvokeAsync("SetCurrentSessionAsync", new SetCurrentSessionInfo(1, session.Id));

        using var http = new HttpClient { BaseAddress = new Uri(server.BaseAddress) };
        var reply = await http.PostAsJsonAsync("Authenticate", new { ClientId = "MeetManagement", ClientSecret = server.MeetManagementSecret });
        // Set as a default header, the token goes with every later request on this client.
        http.DefaultRequestHeaders.Authorization = new("Bearer", (await reply.Content.ReadFromJsonAsync<Dictionary<string, string>>())!["accessToken"]);
        // The session id travels in the route. The body is a JSON array of events, with the stroke
        // as a name and an empty record-time list.
        var upload = await http.PostAsJsonAsync($"api/v1/MeetManagement/UploadEventSequences/{session.Id}",
            new[] { new { EventNumber = 1, Distance = 100, Stroke = "Freestyle", RecordTimes = Array.Empty<object>() } });
        Assert.Equal(HttpStatusCode.OK, upload.StatusCode);
        // The uploaded sequence turns into exactly one swim event for the session, with distance
        // 100; Assert.Single fails on zero events or on more than one.
        Assert.Equal(100, Assert.Single(await hub.InvokeAsync<List<SwimEvent>>("GetSwimEventsForSessionAsync", session.Id, Array.Empty<string>())).Distance);
    }

    /// <summary>
    /// The pace clock program turns the pace clock on when it connects, so the first group of a
    /// workout is added while the server polls the groups' state.
    /// </summary>
    [Fact]
    public async Task A_first_group_added_to_a_loaded_empty_workout_is_started_and_stopped()
    {
        await using var hub = await server.ConnectAsync();
        PaceClockGroupStatus? status = null;
        // Keeps the first group status of any push. The loaded workout has a single group here, so
        // that is the group under test.
        hub.On<PaceClockWorkoutStatus>("PaceClockWorkoutStatusChanged", workout => status = workout.GroupStatus.FirstOrDefault() ?? status);
        // The clock is turned on before the workout is made and loaded, so the group is added
        // while the clock is on.
        Assert.True(await hub.InvokeAsync<bool>("PaceClockEnableDisableAsync", new PaceClockEnableDisableRequest(true)));
        var workoutId = await hub.InvokeAsync<int>("PaceClockCreateNewWorkoutAsync", new PaceClockCreateNewWorkoutRequest("Evening", new DateTime(2026, 3, 2)));
        await hub.InvokeAsync("PaceClockLoadWorkoutAsync", new PaceClockLoadWorkoutRequest(workoutId, true));
        // The add call is bounded by Wait like the notifications.
        var group = await hub.InvokeAsync<int>("PaceClockAddGroupAsync", new PaceClockAddGroupRequest(workoutId, new PaceClockWorkoutGroup
        {
            Description = "First", LaneNumbersString = "1", Sets = [new PaceClockSet { RepCount = 2, SetTime = S(30) }]
        })).WaitAsync(Wait);

        await hub.InvokeAsync("PaceClockStartGroupsAsync", new PaceClockStartGroupsRequest([group]));
        // The status must name the added group as well as show Running, so a status left over from
        // an earlier state does not satisfy the wait.
        await Eventually(() => status?.GroupId == group && status.WorkoutGroupState == PaceClockWorkoutGroupState.Running, "running");
        await hub.InvokeAsync("PaceClockStopGroupsAsync", new PaceClockStopGroupsRequest([group]));
        await Eventually(() => status?.WorkoutGroupState == PaceClockWorkoutGroupState.Stopped, "stopped");
        Assert.False(await hub.InvokeAsync<bool>("PaceClockEnableDisableAsync", new PaceClockEnableDisableRequest(false)));
    }

    /// <summary>
    /// Workouts are edited with the pace clock off too, when no group state is polled: in the loaded
    /// workout and in another one.
    /// </summary>
    [Fact]
    public async Task Groups_are_added_updated_and_deleted_with_the_pace_clock_off()
    {
        await using var hub = await server.ConnectAsync();
        // Tests share one server, so the clock is turned off first, whatever an earlier test left;
        // false confirms it is off.
        Assert.False(await hub.InvokeAsync<bool>("PaceClockEnableDisableAsync", new PaceClockEnableDisableRequest(false)));
        var other = await hub.InvokeAsync<int>("PaceClockCreateNewWorkoutAsync", new PaceClockCreateNewWorkoutRequest("Other", new DateTime(2026, 3, 3)));
        var otherGroup = await hub.InvokeAsync<int>("PaceClockAddGroupAsync", new PaceClockAddGroupRequest(other,
            new PaceClockWorkoutGroup { Description = "Drill", LaneNumbersString = "2", Sets = [new PaceClockSet { RepCount = 1, SetTime = S(60) }] }));
        var workoutId = await hub.InvokeAsync<int>("PaceClockCreateNewWorkoutAsync", new PaceClockCreateNewWorkoutRequest("Off", new DateTime(2026, 3, 3)));
        await hub.InvokeAsync("PaceClockLoadWorkoutAsync", new PaceClockLoadWorkoutRequest(workoutId, true));

        // Adding to the loaded workout while the clock is off is bounded by Wait.
        var groupId = await hub.InvokeAsync<int>("PaceClockAddGroupAsync", new PaceClockAddGroupRequest(workoutId,
            new PaceClockWorkoutGroup { Description = "Kick", LaneNumbersString = "4", Sets = [new PaceClockSet { RepCount = 3, SetTime = S(45) }] })).WaitAsync(Wait);
        var group = await hub.InvokeAsync<PaceClockWorkoutGroup>("PaceClockGetGroupAsync", new PaceClockGetGroupRequest(workoutId, groupId));
        group.Description = "Pull";
        // The update is sent with the workout id and the group read back from the server, with
        // only its description changed.
        Assert.True(await hub.InvokeAsync<bool>("PaceClockUpdateGroupAsync", new PaceClockUpdateGroupRequest(workoutId, group)).WaitAsync(Wait));
        // Deletion takes only the group id, and this one belongs to the other workout, not the
        // loaded one.
        await hub.InvokeAsync("PaceClockDeleteGroupAsync", new PaceClockDeleteGroupRequest(otherGroup));

        Assert.Equal("Pull", (await hub.InvokeAsync<PaceClockWorkoutGroup>("PaceClockGetGroupAsync", new PaceClockGetGroupRequest(workoutId, groupId))).Description);
        Assert.Empty((await hub.InvokeAsync<PaceClockWorkout>("PaceClockGetWorkoutAsync", new PaceClockGetWorkoutRequest(other))).Groups);
    }

    /// <summary>
    /// After the first group of the loaded workout is deleted, the status the scoreboard reports for the
    /// second group (number 2) still reaches the clients.
    /// </summary>
    [Fact]
    public async Task A_group_left_after_a_deletion_is_followed_by_its_number()
    {
        await using var hub = await server.ConnectAsync();
        var workoutId = await hub.InvokeAsync<int>("PaceClockCreateNewWorkoutAsync", new PaceClockCreateNewWorkoutRequest("Relay", new DateTime(2026, 3, 4)));
        var groups = new List<int>();
        foreach (var description in new[] { "First", "Second" })
        {
            groups.Add(await hub.InvokeAsync<int>("PaceClockAddGroupAsync", new PaceClockAddGroupRequest(workoutId,
                new PaceClockWorkoutGroup { Description = description, LaneNumbersString = "1", Sets = [new PaceClockSet { RepCount = 2, SetTime = S(30) }] })));
        }

        PaceClockGroupStatus? status = null;
        // Only the second group's status is kept, matched by its id.
        hub.On<PaceClockWorkoutStatus>("PaceClockWorkoutStatusChanged", workout => status = workout.GroupStatus.FirstOrDefault(g => g.GroupId == groups[1]) ?? status);
        await hub.InvokeAsync("PaceClockLoadWorkoutAsync", new PaceClockLoadWorkoutRequest(workoutId, true));
        // The first group is deleted after the workout is loaded, which leaves the second group as
        // the only one.
        await hub.InvokeAsync("PaceClockDeleteGroupAsync", new PaceClockDeleteGroupRequest(groups[0]));
        Assert.True(await hub.InvokeAsync<bool>("PaceClockEnableDisableAsync", new PaceClockEnableDisableRequest(true)));
        await hub.InvokeAsync("PaceClockStartGroupsAsync", new PaceClockStartGroupsRequest([groups[1]]));
        // Running must reach the client for the group that is left.
        await Eventually(() => status?.WorkoutGroupState == PaceClockWorkoutGroupState.Running, "running");
        Assert.False(await hub.InvokeAsync<bool>("PaceClockEnableDisableAsync", new PaceClockEnableDisableRequest(false)));
    }
}
