/*
 * Tracks live analog readings from pool timing inputs per course, lane and end, turns each sample
 * into an input state, and batches the changes into events. StartStreams creates a channel,
 * registers it with the timing controller for the Legacy or Serial backplane, asks the hardware to
 * stream, and starts a background loop that passes each sample to OnAdcStreamEvent or
 * OnSerialAdcStreamEvent. Those handlers update AdcLaneRecord values, queue AdcChangedEventInfo
 * entries in per-course pending lists under a shared lock, and in NORMAL mode write to the
 * scoreboard. A 100 ms timer publishes and empties those lists. StopStreams cancels the loop,
 * stops the hardware and throws away pending events, while the slow-step path separately records
 * which devices each serial node reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using System.Timers;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.HardwareModule.StaticMethods;
using LanviTia.Gen7.Swimming.Logging.Server;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using LanviTia.Gen7.Swimming.ServerCommon.PubSubEvents;
using Microsoft.Extensions.Logging;
using MoreLinq;
using Prism.Events;
using Prism.Ioc;

namespace LanviTia.Gen7.Swimming.HardwareModule.Helpers
{
    /// <summary>
    /// State is kept per course id 1 to 4 and per end. The mode, the timer-start record and the
    /// stream channels are shared by all courses.
    /// </summary>
    public class AdcStreamController : IAdcStreamController
    {
        /// <summary>
        /// A stored value counts as changed when the state differs or the absolute difference is
        /// more than this. For example, old 100 and new 94 differ by 6 and count as a change, while
        /// new 96 differs by 4 and counts only if the state moved.
        /// </summary>
        private const int ChangeThreshold = 5;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILogger<AdcStreamController> _logger;
        private readonly IScoreboardControllerInterface? _scoreboardControllerInterface;
        /// <summary>
        /// Nullable. The backplane checks compare BackplaneType through ?., so with no controller
        /// both the Legacy and Serial paths are skipped.
        /// </summary>
        private readonly ITimingControllerInterface? _timingControllerInterface;
        /// <summary>
        /// Guards _pendingEvents. They are written from the stream loop threads and the clear
        /// methods, and drained on the timer thread.
        /// </summary>
        private readonly object _adcEventsLockObject = new();
        /// <summary>
        /// Keyed by course id. Each list starts with 21 records for lanes 0 to 20, so the list
        /// index equals the lane number. StartStreams may append more records for serial nodes
        /// mapped to lane 0.
        /// </summary>
        private readonly Dictionary<int, List<AdcLaneRecord>> _farEndItems = new();
        /// <summary>
        /// Maps the low byte of a legacy stream key to the physical lane, event type and end before
        /// remapping. Lane 0 appears only with BackWall. Lanes 11 and 12 each appear under two keys
        /// per event type, so either key reaches the same record.
        /// </summary>
        private readonly Dictionary<byte, (int lane, TimingEventType evtType, TimingEventEnd end)> _inputsLegacyFarEnd = new()
        {
            { 133, (0, TimingEventType.BackWall, TimingEventEnd.Far) },
            { 132, (1, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 177, (2, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 178, (3, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 179, (4, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 180, (5, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 181, (6, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 182, (7, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 183, (8, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 184, (9, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 185, (10, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 66, (11, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 67, (12, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 228, (11, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 229, (12, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 230, (13, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 231, (14, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 232, (15, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 233, (16, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 234, (17, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 235, (18, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 236, (19, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 237, (20, TimingEventType.Takeoff, TimingEventEnd.Far) },
            { 129, (1, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 144, (2, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 145, (3, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 146, (4, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 147, (5, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 148, (6, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 149, (7, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 150, (8, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 151, (9, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 152, (10, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 60, (11, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 61, (12, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 198, (11, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 199, (12, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 200, (13, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 201, (14, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 202, (15, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 203, (16, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 204, (17, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 205, (18, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 206, (19, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 207, (20, TimingEventType.FinishHorizontal, TimingEventEnd.Far) },
            { 130, (1, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 155, (2, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 156, (3, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 157, (4, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 158, (5, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 159, (6, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 160, (7, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 161, (8, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 162, (9, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 163, (10, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 62, (11, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 63, (12, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 208, (11, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 209, (12, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 210, (13, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 211, (14, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 212, (15, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 213, (16, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 214, (17, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 215, (18, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 216, (19, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 217, (20, TimingEventType.FinishVertical, TimingEventEnd.Far) },
            { 131, (1, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 166, (2, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 167, (3, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 168, (4, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 169, (5, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 170, (6, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 171, (7, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 172, (8, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 173, (9, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 174, (10, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 64, (11, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 65, (12, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 218, (11, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 219, (12, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 220, (13, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 221, (14, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 222, (15, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 223, (16, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 224, (17, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 225, (18, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 226, (19, TimingEventType.Reaction, TimingEventEnd.Far) },
            { 227, (20, TimingEventType.Reaction, TimingEventEnd.Far) }
        };
        /// <summary>
        /// The near-end counterpart of the far table. MapLegacyInput looks here first. No key
        /// occurs in both tables, so a key resolves at one end or not at all.
        /// </summary>
        private readonly Dictionary<byte, (int lane, TimingEventType evtType, TimingEventEnd end)> _inputsLegacyNearEnd = new()
        {
            { 5, (0, TimingEventType.BackWall, TimingEventEnd.Near) },
            { 4, (1, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 49, (2, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 50, (3, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 51, (4, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 52, (5, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 53, (6, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 54, (7, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 55, (8, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 56, (9, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 57, (10, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 58, (11, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 59, (12, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 100, (11, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 101, (12, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 102, (13, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 103, (14, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 104, (15, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 105, (16, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 106, (17, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 107, (18, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 108, (19, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 109, (20, TimingEventType.Takeoff, TimingEventEnd.Near) },
            { 1, (1, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 16, (2, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 17, (3, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 18, (4, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 19, (5, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 20, (6, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 21, (7, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 22, (8, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 23, (9, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 24, (10, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 25, (11, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 26, (12, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 70, (11, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 71, (12, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 72, (13, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 73, (14, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 74, (15, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 75, (16, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 76, (17, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 77, (18, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 78, (19, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 79, (20, TimingEventType.FinishHorizontal, TimingEventEnd.Near) },
            { 2, (1, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 27, (2, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 28, (3, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 29, (4, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 30, (5, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 31, (6, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 32, (7, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 33, (8, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 34, (9, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 35, (10, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 36, (11, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 37, (12, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 80, (11, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 81, (12, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 82, (13, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 83, (14, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 84, (15, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 85, (16, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 86, (17, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 87, (18, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 88, (19, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 89, (20, TimingEventType.FinishVertical, TimingEventEnd.Near) },
            { 3, (1, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 38, (2, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 39, (3, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 40, (4, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 41, (5, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 42, (6, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 43, (7, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 44, (8, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 45, (9, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 46, (10, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 47, (11, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 48, (12, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 90, (11, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 91, (12, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 92, (13, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 93, (14, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 94, (15, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 95, (16, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 96, (17, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 97, (18, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 98, (19, TimingEventType.Reaction, TimingEventEnd.Near) },
            { 99, (20, TimingEventType.Reaction, TimingEventEnd.Near) }
        };
        private readonly Dictionary<int, List<AdcLaneRecord>> _nearEndItems = new();
        /// <summary>
        /// One list per course, and slot course - 1 holds that course's changes. There are exactly
        /// four slots, matching the four courses built by InitAdcRecords.
        /// </summary>
        private readonly List<List<AdcChangedEventInfo>> _pendingEvents = new(4)
        {
            new(),
            new(),
            new(),
            new()
        };
        /// <summary>
        /// StartStreams replaces this on each call. StopStreams cancels it to end the read loop.
        /// </summary>
        private CancellationTokenSource? _streamLoopTokenSource;
        /// <summary>
        /// A single mode for every course. It is read by the stream handlers, by the clear methods
        /// and by the scoreboard branches in StartStreams and StopStreams.
        /// </summary>
        private InputStatusTestMode _mode;
        /// <summary>
        /// True from the start of StartSlowStep until its delayed unsubscribe runs. While it is
        /// set, StartSlowStep returns -1 and GetLaneDetectionStatus returns nothing.
        /// </summary>
        private bool _slowStepRunning;
        private SubscriptionToken? _slowStepToken;
        private Channel<AdcStreamEvent>? _streamEvents;
        private Channel<SerialAdcStreamInfo>? _serialStreamEvents;
        /// <summary>
        /// Resolved from the container on first use, so the controller can be built before the
        /// system controller is registered.
        /// </summary>
        private IServerSystemController? _sysControl;
        /// <summary>
        /// Flushes _pendingEvents every 100 ms, but only while streams run: StartStreams enables it
        /// and StopStreams disables it.
        /// </summary>
        private readonly System.Timers.Timer _timer;
        /// <summary>
        /// One shared record, with lane 127 and no end, for the timer-start input. ClearLaneRecords
        /// for any course clears it, and lane 127 in ClearAdcLaneDevice always targets it.
        /// </summary>
        private AdcLaneRecord TimerStartInput = null!;
        /// <summary>
        /// Builds the timer disabled and creates every course's records at once, so lookups for
        /// courses 1 to 4 succeed before any stream has started.
        /// </summary>
        public AdcStreamController(IEventAggregator eventAggregator, ILogger<AdcStreamController> logger,
            ITimingControllerInterface? timingControllerInterface, IScoreboardControllerInterface? scoreboardControllerInterface)
        {
            _eventAggregator = eventAggregator;
            _logger = logger;
            _timingControllerInterface = timingControllerInterface;
            _scoreboardControllerInterface = scoreboardControllerInterface;
            _timer = new System.Timers.Timer(100);
            _timer.AutoReset = true;
            _timer.Enabled = false;
            _timer.Elapsed += TimerOnElapsed;
            InitAdcRecords();
        }

        /// <summary>
        /// Clears all of the device values for a lane
        /// </summary>
        /// <param name="eventEnd">The end to clear</param>
        public Task ClearAdcLane(int courseId, TimingEventEnd eventEnd, int laneNumber) => ClearAdcLaneDevice(courseId, eventEnd, laneNumber, TimingEventType.None);

        /// <summary>
        /// Resets one device type on a lane, or every device when the type is None. It queues
        /// events for the cleared values, restarts streaming for just that lane, and redraws its
        /// scoreboard line. Because the restart flag is true, events still pending for other lanes
        /// survive.
        /// </summary>
        public async Task ClearAdcLaneDevice(int courseId, TimingEventEnd eventEnd, int laneNumber, TimingEventType timingEventType)
        {
            // Clears only the given device type and queues one event showing its reset value and
            // state.
            void ClearDevice(AdcLaneRecord adcLaneRecord)
            {
                adcLaneRecord.ClearLaneInputValue(timingEventType, _mode);
                var evt = CreateAdcStreamInfo(courseId, timingEventType, adcLaneRecord);
                lock (_adcEventsLockObject)
                {
                    _pendingEvents[courseId - 1].Add(evt);
                }
            }

            // Clears every value on the record and queues one event for each type in
            // TimingEventDevices, so subscribers see all devices reset.
            void Clear(AdcLaneRecord adcLaneRecord)
            {
                adcLaneRecord.ClearLaneValues(_mode);
                AdcLaneRecord.TimingEventDevices.ForEach(x =>
                {
                    var evt = CreateAdcStreamInfo(courseId, x, adcLaneRecord);
                    lock (_adcEventsLockObject)
                    {
                        _pendingEvents[courseId - 1].Add(evt);
                    }
                });
            }

            //Clear all devices if (A - NONE) means all device types
            Action<AdcLaneRecord> action = timingEventType == TimingEventType.None ? Clear : ClearDevice;
            AdcLaneRecord? item = null;
            
            // Lane 127 is routed to TimerStartInput through ClearDevice whatever the type, so the
            // clear-all path never runs for it.
            if (laneNumber == 127)
            {
                ClearDevice(TimerStartInput);
                item = TimerStartInput;
            }
            else if (eventEnd == TimingEventEnd.Near)
            {
                if (_nearEndItems.TryGetValue(courseId, out var items))
                {
                    // Matches both lane and end, because records for lane-0 serial nodes share
                    // lane numbers with the fixed records.
                    item = items.FirstOrDefault(x => x.LaneNumber == laneNumber && x.End == eventEnd);
                    action.Invoke(item);
                }
            }
            else if (eventEnd == TimingEventEnd.Far)
            {
                if (_farEndItems.TryGetValue(courseId, out var items))
                {
                    item = items.FirstOrDefault(x => x.LaneNumber == laneNumber && x.End == eventEnd);
                    action.Invoke(item);
                }
            }

            // Stays null when the course has no records or the end is None with a lane other than
            // 127. In that case nothing is restarted or redrawn.
            if (item != null)
            {
                // Once a record holds no values, forgetting its scoreboard end makes the redraw
                // below use end None. That means place 0, and no blank-out step, since the old end
                // is already None.
                if (item.IsBlank)
                {
                    item.EndCurrentlyOnScbd = TimingEventEnd.None;
                }
                // This is a restart: pending events and the scoreboard phasing are left alone. On
                // Serial, only the node mapped to this lane and end is told to stream again.
                await StartStreams((byte)courseId, true, (byte)laneNumber, eventEnd);
                // Passes the end already recorded for the item, so the line is redrawn on the same
                // end it was showing.
                await UpdateScoreboardForItem(item, item.EndCurrentlyOnScbd, (byte)courseId);
            }
        }

        /// <summary>
        /// Wipes stored values for both ends of a course and for the shared timer-start record,
        /// then announces the wipe with AdcClearValuesEvent. Unlike ClearAdcLaneDevice, it queues
        /// no per-device change events. Course ids above CourseCount are ignored.
        /// </summary>
        public void ClearLaneRecords(int courseId)
        {
            _sysControl ??= ContainerLocator.Current.Resolve<IServerSystemController>();
            if (courseId > _sysControl.CourseCount)
            {
                return;
            }
            _nearEndItems[courseId].ForEach(r => r.ClearLaneValues(_mode));
            _farEndItems[courseId].ForEach(r => r.ClearLaneValues(_mode));
            TimerStartInput.ClearLaneValues(_mode);
            _eventAggregator.GetEvent<AdcClearValuesEvent>().Publish(new AdcClearValuesEventInfo(courseId));
        }

        /// <summary>
        /// Reports detection status only for records that have a node address, which StartSlowStep
        /// or a serial StartStreams assign. During a slow step, or for a course above CourseCount,
        /// the result is empty.
        /// </summary>
        public Task<IEnumerable<LaneInputDetectionStatus>> GetLaneDetectionStatus(int courseId)
        {
            _sysControl ??= ContainerLocator.Current.Resolve<IServerSystemController>();

            if (courseId > _sysControl.CourseCount || _slowStepRunning)
            {
                return Task.FromResult(Enumerable.Empty<LaneInputDetectionStatus>());
            }

            // Filtering on NodeAddress excludes lanes with no serial node, including every record
            // on a legacy backplane.
            var nearItems = _nearEndItems[courseId].Where(i => i.NodeAddress != null);
            var farItems = _farEndItems[courseId].Where(i => i.NodeAddress != null);
            return Task.FromResult(nearItems.Union(farItems).Select(i => i.GetLaneInputDetectionStatus()));
        }

        /// <summary>
        /// Stores one mode for all courses, and it takes effect on the next stream sample or clear.
        /// </summary>
        public void SetMode(int courseId, InputStatusTestMode mode)
        {
            _mode = mode;
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Returns -2 for a course above CourseCount, -1 if a slow step is already active, -3 if
        /// that course's controller is running, and 0 once requests are sent. It maps node
        /// addresses onto lanes, clears earlier detection results, and sends a slow-step request to
        /// each mapped node. Replies are handled by ProcessSlowStepResponse until the delayed
        /// unsubscribe runs.
        /// </summary>
        public async Task<int> StartSlowStep(int courseId, bool useSlowTiming)
        {
            _sysControl ??= ContainerLocator.Current.Resolve<IServerSystemController>();

            if (courseId > _sysControl.CourseCount)
            {
                return -2;
            }

            if (_slowStepRunning)
            {
                return -1;
            }

            var controller = _sysControl.GetControllerForCourse(courseId);
            if (controller.IsRunning)
            {
                return -3;
            }

            _slowStepRunning = true;
            // Subscribes before any request is sent, so fast replies are not missed. _sysControl
            // is already resolved here, which ProcessSlowStepResponse relies on.
            _slowStepToken = _eventAggregator.GetEvent<SlowStepResponseEvent>().Subscribe(ProcessSlowStepResponse);

            var sw = Stopwatch.StartNew();

            var serialCourseConfig = _timingControllerInterface?.GetAllSerialCourseConfigs()
                .FirstOrDefault(c => c.AssignedCourseId == courseId);

            var s1Map = serialCourseConfig?.NearEndSegment?.LaneMappings ?? new List<NodeLaneMapping>();
            var s2Map = serialCourseConfig?.FarEndSegment?.LaneMappings ?? new List<NodeLaneMapping>();

            // LaneNumber is used directly as a list index. That holds because InitAdcRecords puts
            // lane n at index n for lanes 0 to 20.
            s1Map.Where(m => m.LaneNumber > 0)
                .ForEach(map => _nearEndItems[courseId][map.LaneNumber].NodeAddress = map.Address);
            s2Map.Where(m => m.LaneNumber > 0)
                .ForEach(map => _farEndItems[courseId][map.LaneNumber].NodeAddress = map.Address);

            sw.Stop();

            // Resets earlier detection results, so the status afterwards reflects only replies to
            // this run.
            _nearEndItems[courseId].ForEach(i => i.ClearDetectedTypes());
            _farEndItems[courseId].ForEach(i => i.ClearDetectedTypes());

            // Builds one request per addressed record on each end. All requests are awaited
            // together, so they go out concurrently.
            var tasks =  _nearEndItems[courseId].Where(i => i.NodeAddress != null).Select(i => _timingControllerInterface.StartSlowStepForNode(i.NodeAddress.GetValueOrDefault(), useSlowTiming)).ToList();

            tasks.AddRange(_farEndItems[courseId].Where(i => i.NodeAddress != null).Select(i => _timingControllerInterface.StartSlowStepForNode(i.NodeAddress.GetValueOrDefault(), useSlowTiming)));

            await Task.WhenAll(tasks);

            //kill the sub after the max delay time
            Task.Delay(useSlowTiming ? 2100 : 500).ContinueWith(t =>
            {
                _eventAggregator.GetEvent<SlowStepResponseEvent>().Unsubscribe(_slowStepToken);
                _slowStepRunning = false;
            });

            return 0;
        }

        /// <summary>
        /// A full start: pending events are discarded and, in NORMAL mode, the scoreboard is
        /// prepared.
        /// </summary>
        public Task StartStreams(int courseId) => StartStreams(courseId,false);

        /// <summary>
        /// Stops a running stream session in order. It cancels the read loop, stops the flush
        /// timer, turns comm debug logging back on, and stops hardware streaming. In NORMAL mode it
        /// resets the scoreboard, then waits 300 ms before discarding pending events and detaching
        /// the legacy channel.
        /// </summary>
        public async Task StopStreams(int courseId)
        {
            _streamLoopTokenSource?.Cancel();
            _timer.Enabled = false;
            // Reverses the SetComDebugEnabled(false) call that StartStreams makes once streaming
            // begins.
            _logger.SetComDebugEnabled(true);
            if (_timingControllerInterface?.BackplaneType == BackplaneType.Legacy)
            {
                await _timingControllerInterface.StopAllAdcStreams();
                await _timingControllerInterface.StopTimerStartAdcStream();
            }
            else if (_timingControllerInterface?.BackplaneType == BackplaneType.Serial)
            {
                var serialCourseConfig = _timingControllerInterface.GetAllSerialCourseConfigs()
                    .FirstOrDefault(c => c.AssignedCourseId == courseId);

                var s1Map = serialCourseConfig?.NearEndSegment?.LaneMappings ?? new List<NodeLaneMapping>();
                var s2Map = serialCourseConfig?.FarEndSegment?.LaneMappings ?? new List<NodeLaneMapping>();

                // Stops nodes from the highest address down with 15 ms between commands, near
                // segment before far, which matches the order StartStreams uses.
                foreach (var map in s1Map.OrderByDescending(n => n.Address))
                {
                    await _timingControllerInterface.StopAllAdcStreamsSerial(0, map.Address);
                    await Task.Delay(15);
                }

                foreach (var map in s2Map.OrderByDescending(n => n.Address))
                {
                    await _timingControllerInterface.StopAllAdcStreamsSerial(0, map.Address);
                    await Task.Delay(15);
                }

                // After the per-node stops, sends the same call with 1 and 0, the same arguments
                // StartStreams uses for its matching start call.
                await _timingControllerInterface.StopAllAdcStreamsSerial(1, 0);
                await _timingControllerInterface.StopTimerStartAdcStream();
            }

            if (_mode == InputStatusTestMode.NORMAL)
            {
                await _scoreboardControllerInterface.ClearLanes(courseId, true);
                await _scoreboardControllerInterface.SetManualPhasingMode(courseId, false);
            }
            // Anything queued by the handlers before the lists are cleared below, including during
            // this pause, is discarded rather than published.
            await Task.Delay(300);

            lock (_adcEventsLockObject)
            {
                _pendingEvents[0].Clear();
                _pendingEvents[1].Clear();
                _pendingEvents[2].Clear();
                _pendingEvents[3].Clear();
            }
            _streamEvents = null;
            // Passing the nulled field unregisters the legacy stream channel from the timing
            // controller.
            _timingControllerInterface?.RegisterAdcStreamChannel(_streamEvents);
        }

        /// <summary>
        /// Builds a change event from a record's stored state. The lane byte carries the far end in
        /// its high bit: lane 5 becomes 5 | 0x80 = 133 at the far end and stays 5 at the near end.
        /// A missing value is sent as 0 with state Ambient, and a missing threshold defaults to all
        /// zeros.
        /// </summary>
        private AdcChangedEventInfo CreateAdcStreamInfo(int courseId, TimingEventType eventType, AdcLaneRecord record) =>
            new((byte)courseId,
                (byte)((byte)(record.LaneNumber | (record.End == TimingEventEnd.Far ? 0x80 : 0x00))),
                eventType,
                record.GetValue(eventType).GetValueOrDefault(),
                GetNewState(record.GetValue(eventType), record.GetThreshold(eventType).GetValueOrDefault()),
                record.NodeAddress.GetValueOrDefault());

        /// <summary>
        /// Classifies a reading, and the check order decides overlaps. With thresholds (low 20,
        /// high 120, max 200): null gives Ambient, 15 gives Covered, 210 gives Detected, 80 gives
        /// Open and 150 gives Partial. A value at or below low is Covered even if it is also at or
        /// above max.
        /// </summary>
        private static InputState GetNewState(byte? value, (byte lowThreshold, byte highThreshold, byte maxV) threshold)
        {
            if (value == null)
            {
                return InputState.Ambient;
            }

            if (value <= threshold.lowThreshold)
            {
                return InputState.Covered;
            }

            if (value >= threshold.maxV)
            {
                return InputState.Detected;
            }

            return value < threshold.highThreshold ? InputState.Open : InputState.Partial;
        }

        /// <summary>
        /// Creates the timer-start record plus 21 near and 21 far records for each of courses 1 to
        /// 4. Lane numbers run 0 to 20 in list order, which later code relies on when indexing
        /// lists by lane number.
        /// </summary>
        private void InitAdcRecords()
        {
            TimerStartInput = new AdcLaneRecord
            {
                LaneNumber = 127,
                End = TimingEventEnd.None
            };
            // The four courses here match the four pending-event slots and the four slots the
            // timer flushes.
            for (var course = 1; course <= 4; course++)
            {
                _nearEndItems.Add(course, new List<AdcLaneRecord>());
                _farEndItems.Add(course, new List<AdcLaneRecord>());
                for (byte i = 0; i <= 20; i++)
                {
                    _nearEndItems[course].Add(new AdcLaneRecord
                    {
                        LaneNumber = i,
                        End = TimingEventEnd.Near
                    });
                    _farEndItems[course].Add(new AdcLaneRecord
                    {
                        LaneNumber = i,
                        End = TimingEventEnd.Far
                    });
                }
            }
        }

        /// <summary>
        /// Handles legacy samples one at a time, so record updates from this channel never overlap.
        /// Cancellation makes WaitToReadAsync throw and ends the background task, and a completed
        /// channel ends the loop normally.
        /// </summary>
        private async Task LoopOnAdcStreamEvents(CancellationToken ct)
        {
            while (await _streamEvents!.Reader.WaitToReadAsync(ct))
            {
                //Read everything that is available then back here once data has arrived
                while (_streamEvents.Reader.TryRead(out var evt))
                {
                    await OnAdcStreamEvent(evt);
                }
            }
        }

        /// <summary>
        /// The serial counterpart of the legacy loop, with the same one-at-a-time handling and
        /// cancellation.
        /// </summary>
        private async Task LoopOnSerialAdcStreamEvents(CancellationToken ct)
        {
            while (await _serialStreamEvents!.Reader.WaitToReadAsync(ct))
            {
                //Read everything that is available then back here once data has arrived
                while (_serialStreamEvents.Reader.TryRead(out var evt))
                {
                    await OnSerialAdcStreamEvent(evt);
                }
            }
        }

        /// <summary>
        /// Turns a legacy input byte into a pool lane using course 1's settings. On-deck inputs use
        /// the cable harness mapping. Normal returns the table entry unchanged. Reversed maps lane
        /// n to lanesInPool - (n - 1), so with 8 lanes, lane 1 becomes 8 and lane 3 becomes 6.
        /// Advanced looks up the configured lane. Lane 0 is never remapped. Lanes above the pool
        /// size, missing or null advanced entries, and unknown bytes all return null.
        /// </summary>
        private (int laneNumber, TimingEventType eventType, TimingEventEnd end)? MapLegacyInput(byte ioValue, bool isOnDeck)
        {
            var settings = _sysControl!.GetControllerForCourse(1).CurrentSession!.Settings;
            var lanesInPool = settings.PerCourseLaneMappings[0].LanesInPool;
            var nearEndMapping = isOnDeck
                ? settings.NearEndCableHarnessLaneMapping
                : settings.PerCourseLaneMappings[0].NearEndLaneMapping;

            var farEndMapping = isOnDeck
                ? settings.FarEndCableHarnessLaneMapping
                : settings.PerCourseLaneMappings[0].FarEndLaneMapping;

            var nearEnd = settings.PerCourseLaneMappings[0].NearEndAdvancedLaneMapping;
            var farEnd = settings.PerCourseLaneMappings[0].FarEndAdvancedLaneMapping;
            if (_inputsLegacyNearEnd.TryGetValue(ioValue, out var nearResult))
            {
                if (nearEndMapping == LaneMapping.Normal)
                {
                    return nearResult;
                }

                if (nearEndMapping == LaneMapping.Reversed)
                {
                    if (nearResult.lane == 0)
                    {
                        return nearResult;
                    }

                    // Lanes beyond the pool are not remapped. They fall through to the far-table
                    // lookup, which cannot match a near key, so the result is null.
                    if (nearResult.lane <= lanesInPool)
                    {
                        return ((lanesInPool - (nearResult.lane - 1)), nearResult.evtType, nearResult.end);
                    }
                }
                else if (nearEndMapping == LaneMapping.Advanced)
                {
                    if (nearResult.lane == 0)
                    {
                        return nearResult;
                    }

                    if (nearEnd.TryGetValue(nearResult.lane, out var lane))
                    {
                        if (lane != null)
                        {
                            return (lane.Value, nearResult.evtType, nearResult.end);
                        }
                    }

                }
            }

            if (_inputsLegacyFarEnd.TryGetValue(ioValue, out var farResult))
            {
                if (farEndMapping == LaneMapping.Normal)
                {
                    return farResult;
                }

                if (farEndMapping == LaneMapping.Reversed)
                {
                    if (farResult.lane == 0)
                    {
                        return farResult;
                    }


                    if (farResult.lane <= lanesInPool)
                    {
                        return ((lanesInPool - (farResult.lane - 1)), farResult.evtType, farResult.end);
                    }
                }
                else if (farEndMapping == LaneMapping.Advanced)
                {
                    if (farResult.lane == 0)
                    {
                        return farResult;
                    }
                    if (farEnd.TryGetValue(farResult.lane, out var lane))
                    {
                        if (lane != null)
                        {
                            return (lane.Value, farResult.evtType, farResult.end);
                        }
                    }
                }
            }
            
            return null;
        }

        private async Task OnAdcStreamEvent(AdcStreamEvent evt)
        {
            // A nonzero high byte in the key marks an on-deck input, and only the low byte is
            // looked up. For example, key 0x0104 is on deck with byte 4.
            var isOnDeck = (evt.Key & 0xFF00) > 0;
            var mapped = MapLegacyInput((byte)(evt.Key & 0x00FF), isOnDeck);
            // Key 9 is not in either table. It is forced onto the timer-start record, whatever
            // mapping returned.
            if (evt.Key == 9)
            {
                mapped = (127, TimingEventType.BackWall, TimingEventEnd.None);
            }
            if (mapped == null)
            {
                return;
            }

            AdcLaneRecord? src = null;
            var isFarEnd = false;
            var laneNumber = mapped.Value.laneNumber;
            if (evt.Key == 9)
            {
                src = TimerStartInput;
            }
            else if (mapped.Value.end == TimingEventEnd.Near)
            {
                // Legacy samples always update course 1's records.
                src = _nearEndItems[1].FirstOrDefault(i => i.LaneNumber == laneNumber);
            }
            else if (mapped.Value.end == TimingEventEnd.Far)
            {
                src = _farEndItems[1].FirstOrDefault(i => i.LaneNumber == laneNumber);
                isFarEnd = true;
            }

            if (src == null)
            {
                return;
            }

            var ac = false;
            var evtType = mapped.Value.eventType;
            var newState = InputState.Ambient;
            var oldValue = src.GetValue(evtType);
            var oldState = src.GetInputState(evtType);
            var threshold = src.GetThreshold(evtType);

            // Because && binds tighter than ||, a sample is stored in two cases. In TEST or
            // ONE_GRAPH, any different value is stored. In NORMAL, it is stored when no value is
            // held yet or the new value is lower, so NORMAL keeps the lowest reading since the
            // last clear: with 90 stored, 80 is taken and 95 is ignored.
            if (_mode is InputStatusTestMode.TEST or InputStatusTestMode.ONE_GRAPH &&
                oldValue != evt.Value
                || _mode == InputStatusTestMode.NORMAL &&
                (oldValue == null || oldValue > evt.Value))
            {
                newState = GetNewState(evt.Value, threshold!.Value);
                // The subtraction is null when there was no old value, which counts as a
                // difference of 0, so only a state change marks the first reading as changed.
                ac = newState != oldState || Math.Abs((oldValue - evt.Value).GetValueOrDefault()) > ChangeThreshold;
                src.SetInputState(evtType, newState);
                src.SetValue(evtType, evt.Value);
            }
            else if (_mode == InputStatusTestMode.NORMAL_LT)
            {
                if (evt.Value < oldValue)
                {
                    newState = GetNewState(evt.Value, threshold!.Value);
                    ac = true;
                    src.SetInputState(evtType, newState);
                    src.SetValue(evtType, evt.Value);
                }
            }

            if (ac)
            {
                // TEST, ONE_GRAPH and NORMAL_LT report every change. NORMAL reports changes that
                // are not Detected. Legacy events always go into course 1's slot with node address
                // 0.
                if (_mode is InputStatusTestMode.NORMAL_LT or InputStatusTestMode.ONE_GRAPH or InputStatusTestMode.TEST ||
                    _mode == InputStatusTestMode.NORMAL && newState != InputState.Detected)
                {
                    lock (_adcEventsLockObject)
                    {
                        _pendingEvents[0].Add(new AdcChangedEventInfo(1, (byte)(src.LaneNumber | (isFarEnd ? 0x80 : 0x00)),
                            evtType, evt.Value, newState, 0));
                    }

                    if (_mode == InputStatusTestMode.NORMAL)
                    {
                        // Only lanes 1 to LanesInPool reach the scoreboard. Lane 0 and lanes
                        // outside the pool are queued but not drawn.
                        if (src.LaneNumber <= 0 ||
                            src.LaneNumber > _sysControl!.GetControllerForCourse(1).CurrentSession!.Settings
                                .PerCourseLaneMappings[0].LanesInPool)
                        {
                            return;
                        }
                        await UpdateScoreboardForItem(src, mapped.Value.end, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Handles one serial sample by finding the device from its node address. Devices with no
        /// owning course, or a course above CourseCount, are skipped. Lane-0 devices are matched by
        /// node address against records StartStreams added, and the rest by lane number. The value,
        /// state and event rules then follow the legacy handler, except for which NORMAL states are
        /// reported.
        /// </summary>
        private async Task OnSerialAdcStreamEvent(SerialAdcStreamInfo obj)
        {
            _sysControl ??= ContainerLocator.Current.Resolve<IServerSystemController>();

            if (obj.MessageType == SerialAdcStreamMessageType.ShortStall ||
                obj.MessageType == SerialAdcStreamMessageType.FaultSetup)
            {
                //Not to be tracked this way and won't ever have values
                return;
            }

            // A node not in SerialConnectedDevices leaves device null and is dropped by the check
            // below.
            ContainerLocator.Current.Resolve<ITimingControllerInterface>().SerialConnectedDevices
                .TryGetValue(obj.NodeAddress, out var device);
            if (device == null || device.CourseOwner == null ||
                device.CourseOwner > _sysControl.CourseCount)
            {
                return;
            }

            var course = device.CourseOwner!.Value;

            AdcLaneRecord? src = null;
            var isFarEnd = false;
            
            if (device.LaneNumber == 0)
            {
                if (device.End == TimingEventEnd.Near)
                {
                    src = _nearEndItems[course].FirstOrDefault(i => i.NodeAddress == obj.NodeAddress);
                }
                else if (device.End == TimingEventEnd.Far)
                {
                    src = _farEndItems[course].FirstOrDefault(i => i.NodeAddress == obj.NodeAddress);
                    isFarEnd = true;
                }
            }
            else
            {
                if (device.End == TimingEventEnd.Near)
                {
                    src = _nearEndItems[course].FirstOrDefault(i => i.LaneNumber == device.LaneNumber);
                }
                else if (device.End == TimingEventEnd.Far)
                {
                    src = _farEndItems[course].FirstOrDefault(i => i.LaneNumber == device.LaneNumber);
                    isFarEnd = true;
                }
            }
            

            if (src == null)
            {
                return;
            }

            var ac = false;
            var evtType = obj.EventType;
            var newState = InputState.Ambient;
            var oldValue = src.GetValue(evtType);
            var oldState = src.GetInputState(evtType);
            var threshold = src.GetThreshold(evtType);

            // Only Expanded, NoStall and ShortValue messages carry values. NoStall is accepted
            // only for event types in TimingEventDevices.
            if (obj.MessageType == SerialAdcStreamMessageType.Expanded ||
                obj.MessageType == SerialAdcStreamMessageType.NoStall ||
                obj.MessageType == SerialAdcStreamMessageType.ShortValue)
            {
                if (obj.MessageType != SerialAdcStreamMessageType.NoStall || AdcLaneRecord.TimingEventDevices.Contains(evtType))
                {
                    if (_mode is InputStatusTestMode.TEST or InputStatusTestMode.ONE_GRAPH &&
                        oldValue != obj.GetValue()
                        || _mode == InputStatusTestMode.NORMAL &&
                        (oldValue == null || oldValue > obj.GetValue()))
                    {
                        newState = GetNewState(obj.GetValue(), threshold.GetValueOrDefault());
                        ac = newState != oldState || Math.Abs((oldValue - obj.GetValue()).GetValueOrDefault()) > ChangeThreshold;
                        src.SetInputState(evtType, newState);
                        src.SetValue(evtType, obj.GetValue());
                    }
                    else if (_mode == InputStatusTestMode.NORMAL_LT)
                    {
                        if (obj.GetValue() < oldValue)
                        {
                            newState = GetNewState(obj.GetValue(), threshold.GetValueOrDefault());
                            ac = true;
                            src.SetInputState(evtType, newState);
                            src.SetValue(evtType, obj.GetValue());
                        }
                    }
                }
            }

            if (ac)
            {
                // In NORMAL, a change is queued only when the new state is not Ambient and is at
                // or above Detected in InputState order.
                if (_mode is InputStatusTestMode.NORMAL_LT or InputStatusTestMode.ONE_GRAPH or InputStatusTestMode.TEST ||
                    _mode == InputStatusTestMode.NORMAL && newState != InputState.Ambient && newState >= InputState.Detected)
                {
                    lock (_adcEventsLockObject)
                    {
                        // Goes into the owning course's slot and keeps the node address, so
                        // subscribers can tell apart records that share lane 0.
                        _pendingEvents[course - 1].Add(new AdcChangedEventInfo(course, (byte)(src.LaneNumber | (isFarEnd ? 0x80 : 0x00)),
                            evtType, obj.GetValue().GetValueOrDefault(), newState, obj.NodeAddress));
                    }

                    if (_mode == InputStatusTestMode.NORMAL)
                    {
                        // The pool size is read from PerCourseLaneMappings[course - 1] within
                        // course 1's session settings.
                        if (src.LaneNumber <= 0 || src.LaneNumber > _sysControl.GetControllerForCourse(1).CurrentSession!.Settings
                                .PerCourseLaneMappings[course - 1].LanesInPool)
                        {
                            return;
                        }
                        await UpdateScoreboardForItem(src, device.End, course);
                    }
                }
            }
        }

        /// <summary>
        /// Records which device type a serial node reported for one input during a slow step. The
        /// raw reply is classified by InputPlugDetection, the node is resolved to its course, end
        /// and lane, and the type is stored on that lane's record. Replies from unknown or unowned
        /// nodes, or courses above CourseCount, are ignored.
        /// </summary>
        private void ProcessSlowStepResponse(SlowStepResponseInfo obj)
        {
            var (item1, _) = InputPlugDetection.DetermineInput(obj.Data);
            var deviceType = item1;

            ContainerLocator.Current.Resolve<ITimingControllerInterface>().SerialConnectedDevices
                .TryGetValue(obj.Address, out var device);

            if (device == null || device.CourseOwner == null)
            {
                return;
            }

            var course = device.CourseOwner.Value;

            if (course > _sysControl.CourseCount)
            {
                return;
            }

            AdcLaneRecord? src = null;
            var laneNumber = device.LaneNumber;
            if (device.End == TimingEventEnd.Near)
            {
                // Looks up by lane number only, so a node mapped to lane 0 updates the fixed
                // lane-0 record.
                src = _nearEndItems[course].FirstOrDefault(i => i.LaneNumber == laneNumber);
            }
            else if (device.End == TimingEventEnd.Far)
            {
                src = _farEndItems[course].FirstOrDefault(i => i.LaneNumber == laneNumber);
            }

            if (src == null)
            {
                return;
            }

            src.SetDetectedEventType(obj.InputType, deviceType);
        }

        /// <summary>
        /// Starts streaming for a course. On a full start (restart false) it discards pending
        /// events, puts the scoreboard into manual phasing in NORMAL mode, and on Serial rebuilds
        /// the node-to-lane mapping. A restart with a lane and end starts only that node. Every
        /// call creates a fresh channel, token source, read loop and enabled timer.
        /// </summary>
        private async Task StartStreams(int courseId, bool restart, byte? laneNumber = null, TimingEventEnd? end = null)
        {
            #region Events

            //Events that are still pending should be maintained for a single lane refresh event
            if (!restart)
            {
                lock (_adcEventsLockObject)
                {
                    _pendingEvents[0].Clear();
                    _pendingEvents[1].Clear();
                    _pendingEvents[2].Clear();
                    _pendingEvents[3].Clear();
                }
            }

            #endregion

            _sysControl ??= ContainerLocator.Current.Resolve<IServerSystemController>();
            // No need for redundant calls if just starting up a single lane
            if (_mode == InputStatusTestMode.NORMAL && !restart)
            {
                await _scoreboardControllerInterface.ClearLanes(courseId, false);
                await _scoreboardControllerInterface.SetManualPhasingMode(courseId, true);
            }

            if (_timingControllerInterface?.BackplaneType == BackplaneType.Legacy)
            {
                // Each start makes a new unbounded channel and registers it, so the loop started
                // below reads only samples sent after this point.
                _streamEvents = Channel.CreateUnbounded<AdcStreamEvent>();
                _timingControllerInterface.RegisterAdcStreamChannel(_streamEvents);
                await _timingControllerInterface.StartAllAdcStreams();
                await _timingControllerInterface.StartTimerStartAdcStream();
            }
            else if (_timingControllerInterface?.BackplaneType == BackplaneType.Serial)
            {
                _serialStreamEvents = Channel.CreateUnbounded<SerialAdcStreamInfo>();
                _timingControllerInterface.RegisterSerialAdcStreamChannel(_serialStreamEvents);

                var serialCourseConfig = _timingControllerInterface.GetAllSerialCourseConfigs()
                    .FirstOrDefault(c => c.AssignedCourseId == courseId);

                var s1Map = serialCourseConfig?.NearEndSegment?.LaneMappings ?? new List<NodeLaneMapping>();
                var s2Map = serialCourseConfig?.FarEndSegment?.LaneMappings ?? new List<NodeLaneMapping>();

                if (!restart)
                {
                    foreach (var map in s1Map.Where(m => m.LaneNumber > 0))
                    {
                        {
                            _nearEndItems[courseId][map.LaneNumber].NodeAddress = map.Address;
                        }
                    }

                    // Adds one record per lane-0 node not already present, so repeated full starts
                    // do not duplicate records.
                    foreach (var map in s1Map.Where(m => m.LaneNumber == 0 && _nearEndItems[courseId].All(i => i.NodeAddress != m.Address)))
                    {
                        {
                            _nearEndItems[courseId].Add(new AdcLaneRecord
                            {
                                End = TimingEventEnd.Near,
                                NodeAddress = map.Address
                            });
                        }
                    }

                    foreach (var map in s2Map.Where(m => m.LaneNumber > 0))
                    {
                        _farEndItems[courseId][map.LaneNumber].NodeAddress = map.Address;
                    }

                    foreach (var map in s2Map.Where(m => m.LaneNumber == 0 && _farEndItems[courseId].All(i => i.NodeAddress != m.Address)))
                    {
                        _farEndItems[courseId].Add(new AdcLaneRecord
                        {
                            End = TimingEventEnd.Near,
                            NodeAddress = map.Address
                        });
                    }
                }

                //Starting a single lane - only start the stream for that lane's node
                if (laneNumber != null && end != null)
                {
                    // Picks the node from the near map for a near end and from the far map
                    // otherwise. With no mapping for that lane, no node is started, but the calls
                    // after this block still run.
                    var target = end == TimingEventEnd.Near
                        ? s1Map.FirstOrDefault(n => n.LaneNumber == laneNumber.Value)
                        : s2Map.FirstOrDefault(n => n.LaneNumber == laneNumber.Value);

                    if (target != null)
                    {
                        await _timingControllerInterface.StartAllAdcStreamsSerial(0, target.Address);
                        await Task.Delay(100);
                    }
                }
                else
                {
                    // Starts nodes from the highest address down with 100 ms between commands,
                    // near segment first, the same order StopStreams uses to stop them.
                    foreach (var map in s1Map.OrderByDescending(n => n.Address))
                    {
                        await _timingControllerInterface.StartAllAdcStreamsSerial(0, map.Address);
                        await Task.Delay(100);
                    }

                    foreach (var map in s2Map.OrderByDescending(n => n.Address))
                    {
                        await _timingControllerInterface.StartAllAdcStreamsSerial(0, map.Address);
                        await Task.Delay(100);
                    }
                }

                await _timingControllerInterface.StartAllAdcStreamsSerial(1, 0);
                await _timingControllerInterface.StartTimerStartAdcStream();
            }
            _logger.SetComDebugEnabled(false);

            // StopStreams cancels only this latest source, and the same token both starts and ends
            // the read loop.
            _streamLoopTokenSource = new CancellationTokenSource();
            if (_timingControllerInterface?.BackplaneType == BackplaneType.Legacy)
            {
                _ = Task.Run(() => LoopOnAdcStreamEvents(_streamLoopTokenSource.Token), _streamLoopTokenSource.Token);
            }
            else if (_timingControllerInterface?.BackplaneType == BackplaneType.Serial)
            {
                _ = Task.Run(() => LoopOnSerialAdcStreamEvents(_streamLoopTokenSource.Token), _streamLoopTokenSource.Token);
            }

            // Enabled last, so flushing begins only once the loop is running.
            _timer.Enabled = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread every 100 ms. Under the lock, each course with pending
        /// changes is published as course i + 1, and its list is replaced with a new one rather
        /// than cleared, so the published list is not changed afterwards.
        /// </summary>
        private void TimerOnElapsed(object? sender, ElapsedEventArgs elapsedEventArgs)
        {
            lock (_adcEventsLockObject)
            {
                for (var i = 0; i < 4; i++)
                {
                    if (_pendingEvents[i].Any())
                    {
                        _eventAggregator.GetEvent<AdcStreamValuesEvent>().Publish(new AdcStreamValuesEventInfo(i + 1, _pendingEvents[i]));
                        _pendingEvents[i] = new List<AdcChangedEventInfo>();
                    }
                }
            }
        }

        /// <summary>
        /// Writes a lane's scoreboard line: the place is -2 for the near end, -4 for the far end
        /// and 0 for no end, with lane 0 treated the same way. If the lane was showing the other
        /// end, its place and time are blanked first. For example, lane 3 showing Near that gets a
        /// Far update is set to 0 and an empty string, then to -4 and its line, and is recorded as
        /// Far.
        /// </summary>
        private async Task UpdateScoreboardForItem(AdcLaneRecord item, TimingEventEnd end, byte course)
        {
            var placeString = 0;
            if (item.LaneNumber == 0)
            {
                if (end == TimingEventEnd.Near)
                {
                    placeString = -2;
                }
                else if (end == TimingEventEnd.Far)
                {
                    placeString = -4;
                }
            }
            else if (end == TimingEventEnd.Near)
            {
                placeString = -2;
            }
            else if (end == TimingEventEnd.Far)
            {
                placeString = -4;
            }

            //If the end we're updating is different from what is/was on the scoreboard, remove what is there so the ends dont conflict
            if (item.EndCurrentlyOnScbd != TimingEventEnd.None && item.EndCurrentlyOnScbd != end)
            {
                await _scoreboardControllerInterface.SetPlace(course, item.LaneNumber, 0, true);
                await _scoreboardControllerInterface.SetTimeString(course, item.LaneNumber, string.Empty);
            }
            await _scoreboardControllerInterface.SetPlace(course, item.LaneNumber, placeString, true);
            await _scoreboardControllerInterface.SetTimeString(course, item.LaneNumber, item.GetScbdLine());
            // Remembering the end lets the next update detect a switch between ends and lets
            // ClearAdcLaneDevice redraw the same end.
            item.EndCurrentlyOnScbd = end;
        }

    }
}
