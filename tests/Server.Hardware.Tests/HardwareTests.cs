/*
 * Drives the server's hardware layer in-process. One test builds the whole hardware module in a
 * Unity container under a Demo host environment. Three others build a TimingControllerInterface
 * with NewTci, either simulated or linked to a TimingConsoleDevice on a port path. The last runs
 * the SetTimeOfDayService program's entry point against console and scoreboard devices. Results
 * are seen through Prism events collected into lists, counters on the controller and devices, or a
 * call completing without throwing. HardwarePortSettings and ContainerLocator are process-wide, so
 * each test sets the ports or resets the locator it needs before building controllers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Gen7BusDevices;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.HardwareModule;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.Logging.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.EventArguments;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;
using Unity;
using Xunit;

// The links' port settings are process-wide, so these tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Server.Hardware.Tests;

public class HardwareTests
{
    /// <summary>
    /// Points the base and log directories at a new folder under the temp path, named with a GUID
    /// in its 32-digit N form, so each load of this class writes into a folder of its own.
    /// </summary>
    static HardwareTests()
    {
        var dir = Path.Combine(Path.GetTempPath(), "gen7-hw-tests-" + Guid.NewGuid().ToString("N"));
        SwimmingConstants.BaseDirectory = dir;
        LoggingHelpers.LogDirectory = Path.Combine(dir, "logs");
    }

    /// <summary>
    /// A host environment named Demo; the first test relies on that name to have the module make
    /// every board simulated. Its content root is the temp path, and its file provider serves no
    /// files.
    /// </summary>
    private sealed class DemoEnvironment : IHostEnvironment
    {
        public string EnvironmentName { get; set; } = "Demo";
        public string ApplicationName { get; set; } = "Gen7Server";
        public string ContentRootPath { get; set; } = Path.GetTempPath();
        public IFileProvider ContentRootFileProvider { get; set; } = new NullFileProvider();
    }

    /// <summary>
    /// Builds a timing controller interface with its first two dependencies null, a logger without
    /// output and the caller's event aggregator, so events it publishes reach only that test's
    /// subscribers.
    /// </summary>
    private static TimingControllerInterface NewTci(IEventAggregator ea) =>
        new(null, null, NullLogger<TimingControllerInterface>.Instance, ea);

    [Fact]
    public async Task HardwareModule_starts_the_simulated_boards_in_the_demo_environment()
    {
        var extension = new UnityContainerExtension();
        // The locator is reset before the new extension is set, so the module and whatever it
        // resolves through ContainerLocator use this container and not one left by an earlier
        // test.
        ContainerLocator.ResetContainer();
        ContainerLocator.SetContainerExtension(() => extension);
        extension.RegisterInstance<IEventAggregator>(new EventAggregator());
        extension.RegisterInstance<IHostEnvironment>(new DemoEnvironment());
        // ILogger<T> is mapped as an open generic to Logger<T>, which is built on the null factory
        // registered just above, so every type the module resolves gets a logger without output.
        extension.Instance.RegisterInstance<ILoggerFactory>(NullLoggerFactory.Instance);
        extension.Instance.RegisterType(typeof(ILogger<>), typeof(Logger<>));

        // The module is resolved from the container so its own dependencies are injected, and
        // RegisterTypes runs before OnInitializedAsync so the controllers resolved below are
        // registered first.
        var module = extension.Instance.Resolve<HardwareModule>();
        module.RegisterTypes(extension);
        await module.OnInitializedAsync(extension);

        // Demo makes every board simulated, and the start's version probes reach the consoles.
        var tci = extension.Resolve<ITimingControllerInterface>();
        var sci = extension.Resolve<IScoreboardControllerInterface>();
        Assert.True(tci.IsSimulator.Value && sci.IsSimulator.Value && extension.Resolve<IPowerControllerInterface>().IsSimulator.Value);
        Assert.True(tci.VersionsOk && sci.VersionsOk);

        await module.OnShutdownAsync();
    }

    [Fact]
    public async Task Simulated_start_and_touch_reach_race_control_as_events()
    {
        var ea = new EventAggregator();
        var starts = new List<SwimStartEventArgs>();
        var touches = new List<SwimTimingEventArgs>();
        ea.GetEvent<SwimStartEvent>().Subscribe(starts.Add);
        ea.GetEvent<SwimTimingEvent>().Subscribe(touches.Add);

        using var tci = NewTci(ea);
        // Both flags are set before InitializeComms so the link starts as a simulator and not for
        // the time-of-day service.
        tci.IsSimulator.Value = true;
        tci.IsForTimeOfDayService.Value = false;
        await tci.InitializeComms();

        // The timestamps count four per millisecond: the 5 ms start gives 5 × 4 = 20, and the
        // touch at 25.01 s gives 25010 × 4 = 100040, the values asserted below.
        await tci.SimulatorInjectStart(2, TimingEventEnd.Near, false, TimeSpan.FromMilliseconds(5).Ticks);
        await tci.SimulatorInjectEvent(2, 4, TimingEventEnd.Far, TimingEventType.Pad, true, TimeSpan.FromSeconds(25.01).Ticks);
        // A Start-type event on a lane must raise neither a start nor a touch, since the asserts
        // below need exactly one of each, both from the two calls above.
        await tci.SimulatorInjectEvent(2, 4, TimingEventEnd.Far, TimingEventType.Start, true, 0);

        var start = Assert.Single(starts);
        Assert.Equal((2, TimingEventEnd.Near, false, 20u), (start.CourseId, start.EventEnd, start.IsClosed, start.TimeStamp));
        var touch = Assert.Single(touches);
        Assert.Equal((2, 4, TimingEventEnd.Far, TimingEventType.Pad, true, 100040u),
            (touch.CourseId, touch.LaneNumber, touch.EventEnd, touch.TimingEventType, touch.IsClosed, touch.TimeStamp));
    }

    [Fact]
    public async Task Malformed_bus_messages_are_rejected_and_the_link_goes_on()
    {
        using var console = new TimingConsoleDevice();
        // The port setting is process-wide and must name the console's port before InitializeComms
        // opens the link; the version asserted next is the console device's answer to the start's
        // version probe.
        HardwarePortSettings.TimingControllerPort = console.PortPath;
        var ea = new EventAggregator();
        var touches = new List<SwimTimingEventArgs>();
        ea.GetEvent<SwimTimingEvent>().Subscribe(touches.Add);

        using var tci = NewTci(ea);
        tci.IsSimulator.Value = false;
        tci.IsForTimeOfDayService.Value = false;
        await tci.InitializeComms();
        Assert.Equal(new Version(1, 5, 7, 0), tci.Version);

        var touch = new byte[] { 0xD0, 0x03, 4, 1, 0, 0, 0, 0x10, 0x00 };
        // The touch, prefixed with two bytes, is encoded as a whole bus frame, and every bit of
        // its second-to-last byte is inverted so its check no longer matches; SendRaw sends it as
        // given.
        var badCheck = BusFrame.Encode(new byte[] { 0x01, 0x03 }.Concat(touch).ToList());
        badCheck[^2] ^= 0xFF;
        console.SendRaw(badCheck);
        // A message cut to its first five bytes follows, then the whole touch: the asserts need
        // exactly one rejected frame and exactly one event, which comes from the whole touch.
        console.Send(touch.Take(5).ToArray());
        console.Send(touch);

        // Polls every 20 ms for at most 100 rounds, about 2 s, and stops at the first touch.
        for (var i = 0; i < 100 && touches.Count == 0; i++)
        {
            await Task.Delay(20);
        }

        Assert.Equal(1, tci.RejectedFrameCount);
        var accepted = Assert.Single(touches);
        Assert.Equal((3, 0x1000u), (accepted.LaneNumber, accepted.TimeStamp));
    }

    [Fact]
    public async Task Clearing_the_timer_start_input_on_a_serial_backplane_completes()
    {
        using var console = new TimingConsoleDevice { Backplane = 2 };
        HardwarePortSettings.TimingControllerPort = console.PortPath;
        var extension = new UnityContainerExtension();
        ContainerLocator.ResetContainer();
        ContainerLocator.SetContainerExtension(() => extension);
        // Any call on this registered system controller throws NotSupportedException naming the
        // member.
        extension.RegisterInstance(DispatchProxy.Create<IServerSystemController, NoSystemController>());
        var ea = new EventAggregator();

        using var tci = NewTci(ea);
        tci.IsSimulator.Value = false;
        tci.IsForTimeOfDayService.Value = false;
        await tci.InitializeComms();
        using var sci = new ScoreboardControllerInterface(null, ea, NullLogger<ScoreboardControllerInterface>.Instance);
        sci.IsSimulator.Value = true;
        await sci.InitializeComms();

        var adc = new AdcStreamController(ea, NullLogger<AdcStreamController>.Instance, tci, sci);
        // The test has no asserts: it passes when ClearAdcLane and StopStreams both complete
        // without an exception.
        await adc.ClearAdcLane(1, TimingEventEnd.Near, 127);
        await adc.StopStreams(1);
    }

    /// <summary>
    /// Stands in for IServerSystemController through DispatchProxy; every call throws, carrying the
    /// member's name or null.
    /// </summary>
    public class NoSystemController : DispatchProxy
    {
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) => throw new NotSupportedException(targetMethod?.Name);
    }

    [Fact]
    public async Task SetTimeOfDay_reads_the_console_time_and_sends_it_to_the_scoreboard()
    {
        using var console = new TimingConsoleDevice();
        using var scoreboard = new ScoreboardDevice();
        HardwarePortSettings.TimingControllerPort = console.PortPath;
        HardwarePortSettings.ScoreboardControllerPort = scoreboard.PortPath;
        // /bin/echo only prints its arguments and /bin/false only exits with a failure status, so
        // the clock commands the program may run leave the machine's clock unchanged.
        HardwarePortSettings.SetClockCommand = "/bin/echo";
        Environment.SetEnvironmentVariable("GEN7_TIMEDATECTL", "/bin/false");

        // The program's entry point (the compiler's wrapper of its async Main).
        var main = System.Reflection.Assembly.Load("LanviTia.Gen7.Swimming.SetTimeOfDayService").EntryPoint!;
        // Invoking the entry point blocks until the program's Main has finished, so it runs on a
        // pool thread inside Task.Run and is awaited.
        await Task.Run(() => main.Invoke(null, new object[] { Array.Empty<string>() }));

        Assert.Equal(1, console.TimeOfDayRequests);
        var sent = Assert.Single(scoreboard.TimeOfDayMessages);
        var now = DateTime.Now;
        Assert.Equal((now.Month, now.Day, now.Year, false), (sent.Month, sent.Day, sent.Year, sent.Show));
        // The sent hour, minute and second, set on now's year and the sent date, must be within 10
        // s of now either way; 12:00:05 sent against a now of 12:00:00 is 5 s off and passes.
        Assert.InRange(Math.Abs((new DateTime(now.Year, sent.Month, sent.Day, sent.Hour, sent.Minute, sent.Second) - now).TotalSeconds), 0, 10);
    }
}
