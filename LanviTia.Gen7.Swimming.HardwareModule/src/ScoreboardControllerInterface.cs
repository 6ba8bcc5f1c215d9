/*
 * Sends commands to the scoreboard controller, scoreboard display data for a course, and pace
 * clock commands, each as its own device id on one link. Replies arrive in ProcessMessage:
 * controller version and radio info are stored, node version replies add to or update the
 * ConnectedDevices list, and pace clock group states are published as an event. InitializeComms
 * opens the link and then RequestVersion asks for the version and, once that has arrived, for the
 * radio info. When the simulator is active, SimulateMessage answers in place of the hardware, and
 * SimulatePaceClocks keeps per-group pace clock state under a lock. Both _connectedDevices and
 * _simulatedPaceClocks are locked on themselves because replies can arrive while other callers
 * read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.HardwareModule.Helpers;
using LanviTia.Gen7.Swimming.HardwareModule.Models;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Unity;

namespace LanviTia.Gen7.Swimming.HardwareModule;

/// <summary>
/// The scoreboard controller link. Controller commands go to device 0x0101 as [command, data…]
/// (replies start with the same command byte); display data goes to 0x0121 as scoreboard messages
/// [command, course, data…]; pace clock commands to 0x0126 and wireless commands to 0x0130. A
/// simulated controller (IsSimulator) answers version and radio requests from its own state, runs
/// simulated pace clocks, and takes every other message.
/// </summary>
public class ScoreboardControllerInterface : InterfaceBase, IScoreboardControllerInterface
{
    #region Commands

    /// <summary>
    /// Controller command bytes, sent to the controller device as the first payload byte; a reply
    /// starts with the same byte.
    /// </summary>
    public const byte VersionCommand = 0x56;
    public const byte RadioInfoCommand = 0x5B;
    public const byte SetTimeOfDayCommand = 0x54;
    public const byte IntensityCommand = 0x49;
    public const byte BeeperCommand = 0x42;
    public const byte BusTestRelayCommand = 0x52;
    public const byte PortPowerCommand = 0x50;
    public const byte LicensedFeatureCommand = 0x4C;
    public const byte UnlockIh232Command = 0x55;
    public const byte WirelessSettingsCommand = 0x57;
    public const byte WirelessEnableCommand = 0x45;
    public const byte WirelessRssiCommand = 0x58;
    public const byte ActiveCoursesCommand = 0x41;
    public const byte ArchLightsCommand = 0x43;
    public const byte DiscoverNodesCommand = 0x44;
    public const byte FlashIdsCommand = 0x46;
    public const byte NodeAddressCommand = 0x4E;
    public const byte AuthenticateNodesCommand = 0x4A;
    public const byte ClearEepromAddressesCommand = 0x4B;
    public const byte DeauthenticateNodesCommand = 0x4D;
    public const byte NodeVersionCommand = 0x47;
    public const byte EepromToCurrentCommand = 0x48;
    public const byte EepromSpecificCommand = 0x4F;
    public const byte AdcValuesCommand = 0x51;
    public const byte PassthroughCommand = 0x59;
    public const byte PrimaryCourseCommand = 0x5A;

    /// <summary>
    /// Display data commands, sent through SendData inside a ScoreboardInterfaceMessage with the
    /// course number. Their values overlap the pace clock codes below, which is harmless because
    /// the two go to different device ids.
    /// </summary>
    public const byte ClearLanesData = 0x01;
    public const byte TimeStringData = 0x02;
    public const byte PlaceData = 0x03;
    public const byte EventHeatData = 0x04;
    public const byte DisplayModeData = 0x05;
    public const byte ManualPhasingData = 0x06;
    public const byte MappingData = 0x07;
    public const byte SelfTestData = 0x08;
    public const byte TeamScoresData = 0x09;
    public const byte ClockFormatData = 0x0A;
    public const byte FormattingData = 0x0B;
    public const byte PhasingData = 0x0C;
    public const byte SingleLineData = 0x0D;
    public const byte ShowDefsData = 0x0E;
    public const byte PostLaneData = 0x10;
    public const byte CourseSettingsData = 0x11;

    /// <summary>
    /// Pace clock command bytes for the pace clock device. PaceClockGroupState is both the request
    /// and the first byte of its reply.
    /// </summary>
    public const byte PaceClockClear = 0x01;
    public const byte PaceClockEnable = 0x02;
    public const byte PaceClockForceSetChangeCommand = 0x03;
    public const byte PaceClockLoadSet = 0x04;
    public const byte PaceClockNewWorkoutCommand = 0x05;
    public const byte PaceClockGroupState = 0x06;
    public const byte PaceClockGroupProperties = 0x07;
    public const byte PaceClockStart = 0x08;
    public const byte PaceClockStop = 0x09;

    private static readonly TimeSpan ReplyTimeout = TimeSpan.FromSeconds(2);
    private static readonly Version SimulatedVersion = new(1, 8, 9, 0);

    #endregion

    private readonly IServiceScopeFactory? _scopeFactory;
    /// <summary>
    /// Filled only by node version replies in ProcessMessage; every access locks this list.
    /// </summary>
    private readonly List<Gen7DeviceNode> _connectedDevices = new();
    /// <summary>
    /// The last values passed to UpdateWirelessSettings, not read back from the device; (0, 0)
    /// until the first update.
    /// </summary>
    private (int Channel, int Pan) _wirelessSettings;
    /// <summary>
    /// Simulated pace clock groups keyed by group number; only SimulatePaceClocks uses them, under
    /// a lock on this dictionary.
    /// </summary>
    private readonly Dictionary<byte, SimulatedPaceClockGroup> _simulatedPaceClocks = new();

    public ScoreboardControllerInterface([OptionalDependency] IServiceScopeFactory? scopeFactory, IEventAggregator eventAggregator,
        ILogger<ScoreboardControllerInterface> logger)
        : base(logger, eventAggregator, "SCI")
    {
        _scopeFactory = scopeFactory;
    }

    #region Properties

    public IReadOnlyList<Gen7DeviceNode> ConnectedDevices
    {
        get
        {
            lock (_connectedDevices)
            {
                // A copy is returned so callers can enumerate it while ProcessMessage adds nodes.
                return _connectedDevices.ToList();
            }
        }
    }

    public string? HardwareRev => _hardwareRev;

    public string SerialNumber => _serialNumber ?? string.Empty;

    public override bool VersionsOk
    {
        get
        {
            // Version.Build is -1 when the version has only two parts, so it is clamped to 0: 1.8
            // is compared as 1.8.0. Revision is ignored, and both bounds are inclusive.
            var version = new SemanticVersion(Version.Major, Version.Minor, Math.Max(Version.Build, 0));
            return version >= SwimmingConstants.MinScoreboardControllerVersion && version <= SwimmingConstants.MaxScoreboardControllerVersion;
        }
    }

    public string XBeeFirmwareRev { get; private set; } = string.Empty;

    public string XBeeHardwareRev { get; private set; } = string.Empty;

    public string XBeeMacAddress { get; private set; } = string.Empty;

    #endregion

    #region Link

    public async Task InitializeComms()
    {
        await OpenLink(HardwarePortSettings.ScoreboardControllerPort, 'B');
        await RequestVersion(true);
    }

    /// <summary>
    /// Probing sends a single node discovery request with both flags set; without probing nothing
    /// is sent.
    /// </summary>
    public Task InitializeDevs(bool probe) => probe ? DiscoverNodes(true, true) : Task.CompletedTask;

    public async Task RequestVersion(bool wait)
    {
        var version = Controller(VersionCommand);
        var radio = Controller(RadioInfoCommand);
        // Without waiting, both requests are queued back to back and the replies are handled
        // whenever they arrive.
        if (!wait)
        {
            await EnqueueMessage(version);
            await EnqueueMessage(radio);
            return;
        }

        // When the version does not arrive, the radio request is never sent, so the radio
        // properties keep their previous or empty values.
        if (await RequestReply(version, (ushort)ProductTypeGen7.ScoreboardController, VersionCommand, ReplyTimeout) == null)
        {
            _logger.LogWarning("SCI: the scoreboard controller did not report its version");
            return;
        }

        await RequestReply(radio, (ushort)ProductTypeGen7.ScoreboardController, RadioInfoCommand, ReplyTimeout);
    }

    public Task Shutdown() => CloseLink();

    /// <summary>
    /// Item1 is the queued message count and Item2 the count of pending replies.
    /// </summary>
    public Tuple<int, int> GetQueueStates() => Tuple.Create(QueuedCount, PendingReplyCount);

    protected override Task ProcessMessage(ushort deviceId, IList<byte> message)
    {
        if (message.Count == 0)
        {
            return Task.CompletedTask;
        }

        // Group states come from the pace clock device, so they are checked before the
        // controller-only filter. The command byte is dropped and the rest is published unchanged.
        if (deviceId == (ushort)ProductTypeGen7.PaceClockCommands && message[0] == PaceClockGroupState)
        {
            EventAggregator.GetEvent<PaceClockGroupStatusEvent>().Publish(message.Skip(1).ToList());
            return Task.CompletedTask;
        }

        if (deviceId != (ushort)ProductTypeGen7.ScoreboardController)
        {
            return Task.CompletedTask;
        }

        switch (message[0])
        {
            case VersionCommand when message.Count >= 5:
                Version = new Version(message[1], message[2], message[3], message[4]);
                _logger.LogInformation("SCI: scoreboard controller {Version}, versions ok: {Ok}", Version, VersionsOk);
                break;
            // 13 bytes are needed: the command, an 8-byte MAC at 1–8, the hardware word at 9–10
            // and the firmware word at 11–12. Each word is shown as four hex digits, so 0x0123
            // gives "0123".
            case RadioInfoCommand when message.Count >= 13:
                XBeeMacAddress = message.Skip(1).Take(8).ToHexString(':');
                XBeeHardwareRev = $"{message.GetUShortFromArray(9):X4}";
                XBeeFirmwareRev = $"{message.GetUShortFromArray(11):X4}";
                break;
            // The address is at 1 and the version at 2–5. A known serial node with that address
            // has its version overwritten; otherwise a new node is added, so repeated replies do
            // not make duplicates.
            case NodeVersionCommand when message.Count >= 6:
                lock (_connectedDevices)
                {
                    var node = _connectedDevices.OfType<Gen7DeviceNodeSerial>().FirstOrDefault(n => n.Address == message[1]);
                    if (node == null)
                    {
                        node = new Gen7DeviceNodeSerial { Address = message[1] };
                        _connectedDevices.Add(node);
                    }

                    node.FirmwareVersion = new Version(message[2], message[3], message[4], message[5]);
                }

                break;
        }

        return Task.CompletedTask;
    }

    protected override Task SimulateMessage(IInterfaceMessage message)
    {
        // Pace clock messages go to the simulated clocks before the controller-only check below
        // would drop them.
        if (message.DeviceId == (ushort)ProductTypeGen7.PaceClockCommands && message.Payload.Length > 0)
        {
            return SimulatePaceClocks(message.Payload);
        }

        if (message.DeviceId != (ushort)ProductTypeGen7.ScoreboardController || message.Payload.Length == 0)
        {
            return Task.CompletedTask;
        }

        var controller = (ushort)ProductTypeGen7.ScoreboardController;
        // The version reply comes from SimulatedVersion and the radio info reply is a fixed frame;
        // other controller commands get no reply.
        return message.Payload[0] switch
        {
            VersionCommand => SimulatedReply(controller, VersionCommand, (byte)SimulatedVersion.Major, (byte)SimulatedVersion.Minor,
                (byte)SimulatedVersion.Build, (byte)SimulatedVersion.Revision),
            RadioInfoCommand => SimulatedReply(controller, RadioInfoCommand, 0x00, 0x13, 0xA2, 0x00, 0x41, 0x00, 0x00, 0x01, 0x20, 0x1E, 0x40, 0x5F),
            _ => Task.CompletedTask
        };
    }

    /// <summary>
    /// The simulated pace clocks, per group number: the set loaded next, the running set (the loaded
    /// set becomes it on a set change, or when a group without one starts) and the run state. A group
    /// state request is answered with the status the server reads: group number at 1, the set's
    /// repeats at 2 and 4, its time in ms at 6, the set id at 21 and the state at 29.
    /// </summary>
    private Task SimulatePaceClocks(byte[] payload)
    {
        // The data is everything after the command byte. The status frame is built under the lock
        // but sent only after the lock is released.
        var data = payload.Skip(1).ToArray();
        byte[]? status = null;
        lock (_simulatedPaceClocks)
        {
            // Any command that names an unknown group creates it, stopped and with no sets, so
            // even a state request for a new group adds it.
            SimulatedPaceClockGroup Group(byte number) =>
                _simulatedPaceClocks.TryGetValue(number, out var group) ? group : _simulatedPaceClocks[number] = new SimulatedPaceClockGroup();

            switch (payload[0])
            {
                case PaceClockNewWorkoutCommand:
                    // A new workout discards every group with its sets and state.
                    _simulatedPaceClocks.Clear();
                    break;
                case PaceClockClear:
                    // Each data byte is a group number to remove; numbers that do not exist are
                    // ignored.
                    Array.ForEach(data, number => _simulatedPaceClocks.Remove(number));
                    break;
                case PaceClockGroupProperties when data.Length > 0:
                    // Only the group is created; the lane list in the data is not kept.
                    Group(data[0]);
                    break;
                // 14 bytes are the group number plus the 13 set bytes that PaceClockLoadNextSet
                // builds: set time at 0–1, programmed time at 2–3, repeats at 4–5, rest flag at 6,
                // the two directions at 7–8 and the id at 9–12.
                case PaceClockLoadSet when data.Length >= 14:
                    Group(data[0]).NextSet = data[1..];
                    break;
                case PaceClockForceSetChangeCommand when data.Length > 0:
                    // Moves the loaded set into the running slot; without a loaded set the running
                    // one stays.
                    Group(data[0]).ChangeSet();
                    break;
                // A group that has no running set takes its loaded set before it starts. If
                // neither exists, the group still runs, and its status then reports zeros.
                case PaceClockStart:
                    foreach (var group in data.Select(Group))
                    {
                        if (group.CurrentSet == null)
                        {
                            group.ChangeSet();
                        }

                        group.State = PaceClockWorkoutGroupState.Running;
                    }

                    break;
                case PaceClockStop:
                    foreach (var group in data.Select(Group))
                    {
                        group.State = PaceClockWorkoutGroupState.Stopped;
                    }

                    break;
                case PaceClockGroupState when data.Length > 0:
                    var requested = Group(data[0]);
                    // A group with no running set reports from 13 zero bytes, so the time, repeats
                    // and id are all 0.
                    var set = requested.CurrentSet ?? new byte[13];
                    status = new byte[30];
                    status[1] = data[0];
                    // The two repeat bytes (set bytes 4–5) are copied into both status slots, 2–3
                    // and 4–5.
                    set[4..6].CopyTo(status, 2);
                    set[4..6].CopyTo(status, 4);
                    // The set time in seconds becomes milliseconds written high byte first: 90 s
                    // gives 90000, bytes 00 01 5F 90 at 6–9. The largest word, 65535, gives
                    // 65,535,000, which still fits an int.
                    var milliseconds = set.GetUShortFromArray(0) * 1000;
                    new[] { (byte)(milliseconds >> 24), (byte)(milliseconds >> 16), (byte)(milliseconds >> 8), (byte)milliseconds }.CopyTo(status, 6);
                    // The four id bytes go to 21–24. Every byte not written here stays 0 in the
                    // 30-byte status, so the reply, with its command byte, is 31 bytes long.
                    set[9..13].CopyTo(status, 21);
                    status[29] = (byte)requested.State;
                    break;
            }
        }

        // Only a group state request produces a reply, and it is sent from the pace clock device
        // id.
        return status == null
            ? Task.CompletedTask
            : SimulatedReply((ushort)ProductTypeGen7.PaceClockCommands, new[] { PaceClockGroupState }.Concat(status).ToArray());
    }

    private sealed class SimulatedPaceClockGroup
    {
        public byte[]? CurrentSet { get; private set; }

        public byte[]? NextSet { get; set; }

        public PaceClockWorkoutGroupState State { get; set; } = PaceClockWorkoutGroupState.Stopped;

        /// <summary>
        /// Changing clears the loaded set, so a second change without a new load keeps the current
        /// set running.
        /// </summary>
        public void ChangeSet()
        {
            if (NextSet != null)
            {
                (CurrentSet, NextSet) = (NextSet, null);
            }
        }
    }

    #endregion

    #region Message helpers

    private static InterfaceMessage Controller(byte command, params byte[] data) =>
        new(ProductTypeGen7.ScoreboardController, new[] { command }.Concat(data).ToArray());

    private Task SendController(byte command, params byte[] data) => EnqueueMessage(Controller(command, data), true);

    /// <summary>
    /// The course number is cast to a byte, so only its low 8 bits are sent.
    /// </summary>
    private Task SendData(int courseId, byte command, params byte[] data) =>
        EnqueueMessage(new ScoreboardInterfaceMessage(command, data) { CourseNumber = (byte)courseId }, true);

    private Task SendPaceClock(byte command, params byte[] data) =>
        EnqueueMessage(new InterfaceMessage(ProductTypeGen7.PaceClockCommands, new[] { command }.Concat(data).ToArray()), true);

    private static byte Flag(bool value) => (byte)(value ? 1 : 0);

    /// <summary>
    /// Null means leave as is.
    /// </summary>
    private static byte Flag(bool? value) => value is null ? (byte)0xFF : Flag(value.Value);

    /// <summary>
    /// The int is truncated to 16 bits and written as Hi() then Lo(): 70000 wraps to 4464.
    /// </summary>
    private static byte[] Word(int value) => new[] { ((ushort)value).Hi(), ((ushort)value).Lo() };

    /// <summary>
    /// A null text is sent as no bytes. Characters outside ASCII are encoded by Encoding.ASCII as
    /// '?'.
    /// </summary>
    private static byte[] Ascii(string text) => Encoding.ASCII.GetBytes(text ?? string.Empty);

    /// <summary>
    /// Each node becomes two bytes, with 0xFF for a missing serial number: [(null, 5), (3, 7)]
    /// gives FF 05 03 07.
    /// </summary>
    private static byte[] Nodes(IList<(byte? SerialNumber, byte Address)> nodes) =>
        nodes.SelectMany(n => new[] { n.SerialNumber ?? 0xFF, n.Address }).ToArray();

    /// <summary>
    /// A null list gives an empty payload. Each mapping is a channel byte and a module byte, with
    /// 0xFF when no module is mapped.
    /// </summary>
    private static byte[] Mappings(IEnumerable<SessionSpecificScoreboardMapping>? mappings) =>
        (mappings ?? Enumerable.Empty<SessionSpecificScoreboardMapping>())
        .SelectMany(m => new[] { (byte)m.ChannelNumber, (byte)(m.MappedModule ?? 0xFF) }).ToArray();

    /// <summary>
    /// Time as the scoreboard shows it, m:ss.hh, or blank.
    /// </summary>
    private static string FormatTime(TimeSpan? time) =>
        time is null ? string.Empty : $"{(int)time.Value.TotalMinutes}:{time.Value.Seconds:00}.{time.Value.Milliseconds / 10:00}";

    #endregion

    #region Controller

    /// <summary>
    /// Eight data bytes: hours, minutes, seconds, month and day, the year as a Word, then the
    /// show-time flag.
    /// </summary>
    public Task SetTimeOfDay(byte hours, byte minutes, byte seconds, byte month, byte day, int year, bool showTime) =>
        SendController(SetTimeOfDayCommand, new[] { hours, minutes, seconds, month, day }.Concat(Word(year)).Append(Flag(showTime)).ToArray());

    public Task SetIntensity(byte value) => SendController(IntensityCommand, value);

    /// <summary>
    /// The second byte tells setting (0) apart from testing (1) at the same volume.
    /// </summary>
    public Task SetBeeperVolume(byte volume) => SendController(BeeperCommand, volume, 0);

    public Task TestBeeperVolume(byte volume) => SendController(BeeperCommand, volume, 1);

    public Task SetScoreboardBusTestRelay(bool closed) => SendController(BusTestRelayCommand, Flag(closed));

    /// <summary>
    /// One byte per port, and 0xFF for a null port.
    /// </summary>
    public Task EnableScoreboardPower(bool? scbdA, bool? scbdB, bool? scbdC) => SendController(PortPowerCommand, Flag(scbdA), Flag(scbdB), Flag(scbdC));

    public Task EnableLicensedFeature(string feature) => SendController(LicensedFeatureCommand, Ascii(feature));

    /// <summary>
    /// The features are queued one after another in the order given.
    /// </summary>
    public async Task EnableLicensedFeatures(IEnumerable<string> licensedFeatures)
    {
        foreach (var feature in licensedFeatures)
        {
            await EnableLicensedFeature(feature);
        }
    }

    public Task UnlockIh232(ScoreboardOutputFlag flag) => SendController(UnlockIh232Command, (byte)flag);

    public async Task TryUnlockAllIh232Async()
    {
        // Each non-zero flag value gets its own unlock command; the zero value is skipped.
        foreach (var output in Enum.GetValues<ScoreboardOutputFlag>().Where(f => Convert.ToInt32(f) != 0))
        {
            await UnlockIh232(output);
        }
    }

    public (int Channel, int Pan) GetWirelessSettings() => _wirelessSettings;

    public Task UpdateWirelessSettings(int channel, int pan)
    {
        // The values are stored before sending, so GetWirelessSettings returns them even if the
        // send fails. The channel goes as one byte and the PAN as a Word.
        _wirelessSettings = (channel, pan);
        return SendController(WirelessSettingsCommand, new[] { (byte)channel }.Concat(Word(pan)).ToArray());
    }

    public Task SetWirelessEnable(bool isEnabled) => SendController(WirelessEnableCommand, Flag(isEnabled));

    public Task SetWirelessRssiMode(bool turnOn) => SendController(WirelessRssiCommand, Flag(turnOn));

    public Task SetActiveCourses(bool course1Active, bool course2Active, bool course3Active, bool course4Active) =>
        SendController(ActiveCoursesCommand, (byte)(Flag(course1Active) | Flag(course2Active) << 1 | Flag(course3Active) << 2 | Flag(course4Active) << 3));

    public Task SetArchLightsColor(ArchLights lights, byte red, byte green, byte blue) => SendController(ArchLightsCommand, (byte)lights, red, green, blue);

    public Task DiscoverNodes(bool inDec, bool outputA) => SendController(DiscoverNodesCommand, Flag(inDec), Flag(outputA));

    public Task RequestFlashIdsFromNodes(bool inDeck, bool outputA) => SendController(FlashIdsCommand, Flag(inDeck), Flag(outputA));

    /// <summary>
    /// The serial bytes, then the address, then the output's product type as a Word.
    /// </summary>
    public Task SetScoreboardNodeAddress(IList<byte> serialNumber, byte address, ProductTypeGen7 output) =>
        SendController(NodeAddressCommand, serialNumber.Append(address).Concat(Word((int)output)).ToArray());

    /// <summary>
    /// The node-list commands below all share the Nodes encoding.
    /// </summary>
    public Task AuthenticateNodes(IList<(byte? SerialNumber, byte Address)> nodes) => SendController(AuthenticateNodesCommand, Nodes(nodes));

    public Task ClearProgrammedEepromAddresses(IList<(byte? SerialNumber, byte Address)> nodes) => SendController(ClearEepromAddressesCommand, Nodes(nodes));

    public Task DeEnumDeAuthenticateNodes(IList<(byte? SerialNumber, byte Address)> nodes) => SendController(DeauthenticateNodesCommand, Nodes(nodes));

    public Task GetNodeVersion(IList<(byte? SerialNumber, byte Address)> nodes) => SendController(NodeVersionCommand, Nodes(nodes));

    public Task SetEepromAddressToCurrent(IList<(byte? SerialNumber, byte Address)> nodes) => SendController(EepromToCurrentCommand, Nodes(nodes));

    public Task SetEepromAddressToSpecific(byte node, byte address) => SendController(EepromSpecificCommand, node, address);

    public Task RequestScoreboardAdcValues() => SendController(AdcValuesCommand);

    public Task SetPassthroughMode(int output, bool passthroughModeEnabled) => SendController(PassthroughCommand, (byte)output, Flag(passthroughModeEnabled));

    public Task SetPrimaryCourseForOutput(ScoreboardOutputFlag output, int courseId) => SendController(PrimaryCourseCommand, (byte)output, (byte)courseId);

    /// <summary>
    /// Same pattern as the power controller: payload[0] is the command and the rest its data.
    /// UploadNodeFirmware below instead sends the whole payload to the node's product type,
    /// prefixed with the CAN address (0 when absent), and still waits for the reply from the
    /// controller.
    /// </summary>
    public Task UploadFirmware(FirmwareUpdateKey updateKey, string firmwareUpdatePackageFilename, ProductTypeGen7 productType) =>
        SendFirmwarePackage(updateKey, firmwareUpdatePackageFilename, async (payload, reply) =>
            await RequestReply(Controller(payload[0], payload.Skip(1).ToArray()), (ushort)ProductTypeGen7.ScoreboardController, reply, ReplyTimeout) != null);

    /// <summary>
    /// A node's package goes through the controller, which forwards it to the node's address.
    /// </summary>
    public Task UploadNodeFirmware(FirmwareUpdateKey updateKey, string firmwareUpdatePackageFilename, ProductTypeGen7 productType) =>
        SendFirmwarePackage(updateKey, firmwareUpdatePackageFilename, async (payload, reply) =>
            await RequestReply(new InterfaceMessage(productType, new[] { updateKey.CanAddress ?? 0 }.Concat(payload).ToArray()),
                (ushort)ProductTypeGen7.ScoreboardController, reply, ReplyTimeout) != null);

    #endregion

    #region Display data

    public Task ClearLanes(int courseId, bool leavePunctuation) => SendData(courseId, ClearLanesData, Flag(leavePunctuation));

    /// <summary>
    /// The lane byte is followed by the text in ASCII with no terminator.
    /// </summary>
    public Task SetTimeString(int courseId, int laneNumber, string str) => SendData(courseId, TimeStringData, new[] { (byte)laneNumber }.Concat(Ascii(str)).ToArray());

    /// <summary>
    /// The place goes through sbyte, so -1 is sent as 0xFF and values above 255 wrap (300 becomes
    /// 44).
    /// </summary>
    public Task SetPlace(int courseId, int laneNumber, int place, bool displayNow) => SendData(courseId, PlaceData, (byte)laneNumber, (byte)(sbyte)place, Flag(displayNow));

    /// <summary>
    /// The event number goes as a Word, followed by the heat and the lengths as one byte each.
    /// </summary>
    public Task SetEventHeat(int courseId, int eventNumber, int heatNumber, int eventLengths) =>
        SendData(courseId, EventHeatData, Word(eventNumber).Append((byte)heatNumber).Append((byte)eventLengths).ToArray());

    public Task SetScoreboardDisplayMode(int courseId, ScoreboardState state) => SendData(courseId, DisplayModeData, (byte)state);

    public Task SetManualPhasingMode(int courseId, bool on) => SendData(courseId, ManualPhasingData, Flag(on));

    public Task SetMapping(int courseId, bool permanent, IList<SessionSpecificScoreboardMapping> mappings) =>
        SendData(courseId, MappingData, new[] { Flag(permanent) }.Concat(Mappings(mappings)).ToArray());

    /// <summary>
    /// With no mappings, the command is sent with an empty data part.
    /// </summary>
    public Task ShowDefs(int courseId, List<SessionSpecificScoreboardMapping> mappings = null) => SendData(courseId, ShowDefsData, Mappings(mappings));

    public Task SetSelfTestMode(int courseId, bool selfTestOn) => SendData(courseId, SelfTestData, Flag(selfTestOn));

    /// <summary>
    /// Scores are sent in tenths.
    /// </summary>
    public Task SetTeamScores(int courseId, double score1, double score2, double score3, double score4) =>
        SendData(courseId, TeamScoresData, new[] { score1, score2, score3, score4 }.SelectMany(s => Word((int)Math.Round(s * 10))).ToArray());

    public Task UpdateClockFormattingOptions(int courseId, bool use24HourClock, bool showSeconds) =>
        SendData(courseId, ClockFormatData, Flag(use24HourClock), Flag(showSeconds));

    public Task UpdateFormattingOptions(int courseId, bool useHexLaneNumbers, TimingResolution resolution, ScoreboardModuleOrder moduleOrder,
        BlankRunningTime blankRunningTime, bool keepTimesOnBoardForOffLanesAfterReset) =>
        SendData(courseId, FormattingData, Flag(useHexLaneNumbers), (byte)resolution, (byte)moduleOrder, (byte)blankRunningTime,
            Flag(keepTimesOnBoardForOffLanesAfterReset));

    public Task UpdatePhasingOptions(int courseId, bool enablePhasing, int lanesUsed, int modulesUsed, TimeSpan sequenceTime, bool skipOffLanes) =>
        SendData(courseId, PhasingData, new[] { Flag(enablePhasing), (byte)lanesUsed, (byte)modulesUsed }
            .Concat(Word((int)(sequenceTime.TotalMilliseconds / 100))).Append(Flag(skipOffLanes)).ToArray());

    public Task UpdateSingleLineOptions(int courseId, bool includePlaceOrder, int timesToStep, TimeSpan stepTime, IList<byte> oneLineList) =>
        SendData(courseId, SingleLineData, new[] { Flag(includePlaceOrder), (byte)timesToStep }
            .Concat(Word((int)(stepTime.TotalMilliseconds / 100))).Concat(oneLineList).ToArray());

    /// <summary>
    /// The command carries only the course number, no data.
    /// </summary>
    public Task UpdateCourseSettings(int courseId) => SendData(courseId, CourseSettingsData);

    public Task PostByLane(int courseId, SwimHeat heat, SwimEvent currentEvent) =>
        PostLanes(courseId, heat.Lanes.OrderBy(l => l.LaneNumber).ToList(), heat, currentEvent);

    public Task PostByPlace(int courseId, SwimHeat heat, SwimEvent currentEvent) => PostByPlace(courseId, heat.Lanes.ToList(), heat, currentEvent);

    /// <summary>
    /// Unplaced lanes sort last, and ties go by lane number: lanes 1–3 with places 2, none and 1
    /// are posted as lanes 3, 1, 2.
    /// </summary>
    public Task PostByPlace(int courseId, IReadOnlyList<Lane> lanes, SwimHeat heat, SwimEvent currentEvent) =>
        PostLanes(courseId, lanes.OrderBy(l => l.PlaceInHeatNumber ?? int.MaxValue).ThenBy(l => l.LaneNumber).ToList(), heat, currentEvent);

    /// <summary>
    /// Event and heat, then one line per lane in the order given: lane, place (0 none), time.
    /// </summary>
    private async Task PostLanes(int courseId, IList<Lane> lanes, SwimHeat heat, SwimEvent currentEvent)
    {
        // A null event or heat is sent as 0, and the lengths value is always 0 here.
        await SetEventHeat(courseId, currentEvent?.EventNumber ?? 0, heat?.HeatNumber ?? 0, 0);
        // Turned-off lanes are skipped. A missing place is sent as 0, and a missing time as empty
        // text.
        foreach (var lane in lanes.Where(l => !l.IsTurnedOff))
        {
            // The time text comes from FormatTime, which truncates to hundredths: 83.456 s gives
            // "1:23.45", and minutes are not capped at 59. A disqualified lane shows "DQ" in place
            // of its time.
            await SendData(courseId, PostLaneData, new[] { (byte)lane.LaneNumber, (byte)(lane.PlaceInHeatNumber ?? 0) }
                .Concat(Ascii(lane.IsDisqualified ? "DQ" : FormatTime(lane.OfficialFinishTime))).ToArray());
        }
    }

    #endregion

    #region Pace clock

    /// <summary>
    /// Every data byte is a group number, and an empty list sends the bare command.
    /// </summary>
    public Task PaceClockClearGroups(IList<byte> groupNumbers) => SendPaceClock(PaceClockClear, groupNumbers.ToArray());

    public Task PaceClockEnableDisable(bool enable, int courseId) => SendPaceClock(PaceClockEnable, Flag(enable), (byte)courseId);

    public Task PaceClockForceSetChange(byte groupNumber) => SendPaceClock(PaceClockForceSetChangeCommand, groupNumber);

    /// <summary>
    /// Set time and programmed time in seconds, repeats, rest flag, count directions and the set's id,
    /// which the clocks report back in their group state as the running set.
    /// </summary>
    public Task PaceClockLoadNextSet(byte groupNumber, PaceClockSet setData) =>
        SendPaceClock(PaceClockLoadSet, new[] { groupNumber }
            .Concat(Word((int)(setData.SetTime?.TotalSeconds ?? 0)))
            .Concat(Word((int)(setData.ProgTime?.TotalSeconds ?? 0)))
            .Concat(Word(setData.RepCount))
            .Append(Flag(setData.IsRestSet))
            .Append((byte)setData.TimeCountDirection)
            .Append((byte)setData.RepCountDirection)
            .Concat(new[] { (byte)(setData.Id >> 24), (byte)(setData.Id >> 16), (byte)(setData.Id >> 8), (byte)setData.Id }).ToArray());

    public Task PaceClockNewWorkout() => SendPaceClock(PaceClockNewWorkoutCommand);

    /// <summary>
    /// The clocks' answer arrives in ProcessMessage and is published as PaceClockGroupStatusEvent.
    /// </summary>
    public Task PaceClockRequestGroupState(byte groupNumber) => SendPaceClock(PaceClockGroupState, groupNumber);

    /// <summary>
    /// The group's lanes, from its comma separated lane list.
    /// </summary>
    public Task PaceClockSetGroupProperties(byte groupNumber, PaceClockWorkoutGroup group) =>
        SendPaceClock(PaceClockGroupProperties, new[] { groupNumber }
            .Concat((group.LaneNumbersString ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(l => byte.TryParse(l, out var lane) ? lane : (byte)0).Where(l => l > 0)).ToArray());

    /// <summary>
    /// Start and stop take the same list of group numbers as clear.
    /// </summary>
    public Task PaceClockStartGroups(IList<byte> groupNumbers) => SendPaceClock(PaceClockStart, groupNumbers.ToArray());

    public Task PaceClockStopGroups(IList<byte> groupNumbers) => SendPaceClock(PaceClockStop, groupNumbers.ToArray());

    #endregion
}
