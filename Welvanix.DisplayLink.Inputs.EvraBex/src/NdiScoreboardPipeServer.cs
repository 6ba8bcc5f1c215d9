/*
 * Publishes live scoreboard values from a DisplayLinkCore over a named pipe as length-prefixed
 * protobuf messages, and listens on the same pipe for messages that switch pool and timer pairs on
 * or off. StartPipeThread launches a reader thread and two timers: a fast periodic one for running
 * clocks, and a self-rescheduling one for full swimming, diving and water polo data. Both timers
 * read the shared _activePools table, which the reader thread updates through ProcessMessage. Both
 * timers write through SendViaPipe, which drops messages whenever no client is connected. Dispose
 * sets _closing and closes the pipe to wake the reader, then disposes the timers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using Welvanix.DisplayLink.CentralCore;
using LanviTia.StreamingScoreboard.CommonNetStd;
using ProtoBuf;

namespace Welvanix.DisplayLink.Inputs.EvraBex
{
    /// <summary>
    /// Create it with the constructor, call StartPipeThread once, and Dispose it to stop. The pipe
    /// stream, the activation table and the flags are shared between the reader thread and the
    /// timer callbacks, which run on pool threads.
    /// </summary>
    public class NdiScoreboardPipeServer : IDisposable
    {
        #region Pipe Stuff

        /// <summary>
        /// Current server end of the pipe. The reader thread replaces it with a fresh instance
        /// after each client disconnects, so other code reaches it through null-conditional checks.
        /// It is also the lock object for SendViaPipe.
        /// </summary>
        private NamedPipeServerStream _pipeToServer;
        /// <summary>
        /// Written through the ref parameter of PipeReadThread. It is true when the last message of
        /// a connection was quit, which makes the reader thread stop accepting clients.
        /// </summary>
        private bool _needToExit;
        /// <summary>
        /// Periodic timer for running clocks only.
        /// </summary>
        private Timer _runningTimeTimer;
        /// <summary>
        /// One-shot timer for the full data pass. The callback disables it on entry and re-arms it
        /// for a single firing after finishing, so passes never overlap.
        /// </summary>
        private Timer _laneDataTimer;
        /// <summary>
        /// Source of every scoreboard value, looked up by class name, item key, pool, an optional
        /// lane or judge column (null for pool-wide values), and timer index.
        /// </summary>
        private DisplayLinkCore _core;

        public void StartPipeThread()
        {
            // The lambda passes _needToExit by reference, so PipeReadThread writes the field
            // itself rather than a copy.
            _readThread = new Thread(() =>
            {
                PipeReadThread(ref _needToExit);
            });
            _readThread.Start();

            // Running clocks first fire 5 s after start, then every 95 ms. This timer is periodic,
            // so a callback that runs longer than 95 ms can overlap the next one.
            _runningTimeTimer = new Timer(
                OnRunningTimeTimerRefresh,
                null,
                new TimeSpan(0, 0, 0, 5),
                new TimeSpan(0, 0, 0, 0, 95));

            // A period of -1 ms means no repeat: the timer fires once after 250 ms, and
            // OnLaneDataTimer re-arms it after each pass.
            _laneDataTimer = new Timer(
                OnLaneDataTimer,
                null,
                new TimeSpan(0, 0, 0, 0, 250),
                new TimeSpan(0, 0, 0, 0, -1));

            // For each possible pool/timer combination, start it out as not active.
            foreach (PoolIdentifier poolId in Enum.GetValues(typeof(PoolIdentifier)))
            {
                // None is not a real pool, so it gets no entries.
                if (poolId == PoolIdentifier.None)
                {
                    continue;
                }

                // Timer numbers are 1-based here, and the callbacks subtract one before querying
                // the core. Dictionary.Add throws on a duplicate key, so a second call to this
                // method would throw here.
                for (int timerNo = 1; timerNo <= 4; ++timerNo)
                {
                    // Every pair starts inactive. ProcessMessage only flips existing entries, so
                    // this key set is the full range a client can activate.
                    _activePools.Add(new PoolAndTimer(poolId, timerNo), false);
                }
            }
        }

        /// <summary>
        /// Sends clock-only messages for each active pair. A swimming pool gets its running time;
        /// water polo, in an aquatic pool or on a multisport field, gets its game, shot, timeout
        /// and exclusion clocks.
        /// </summary>
        private void OnRunningTimeTimerRefresh(object state)
        {
            Stopwatch sp = Stopwatch.StartNew();

            try
            {
                // ToList copies the matching entries first, so the sends below do not keep an
                // enumerator open over the dictionary that the reader thread writes to.
                foreach (var pool in _activePools.Where(x =>
                             x.Value && x.Key.PoolIdentifier >= PoolIdentifier.Pool1 &&
                             x.Key.PoolIdentifier <= PoolIdentifier.Pool4).ToList())
                {
                    // The aquatic class takes the enum's own numeric value as the pool argument,
                    // so Pool1 to Pool4 must keep the numbers the core expects.
                    int? poolId = (int)pool.Key.PoolIdentifier;
                    // Timer numbers 1 to 4 become core timer indexes 0 to 3; for example, timer 2
                    // reads index 1.
                    int? timerId = pool.Key.TimerNumber - 1;
                    // The hidden sport item picks the message type. Any sport other than Swimming
                    // or WaterPolo sends nothing for that pair on this tick.
                    string sport = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_SW_HIDDEN_SPORT",
                        poolId, null, timerId);

                    if (sport == "Swimming")
                    {
                        // The running time is read with a column argument of 0, where the other
                        // reads here pass null.
                        string runningTime = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_SW_RUN", poolId, 0, timerId);

                    SendViaPipe(new RunningTimeMessage
                    {
                        PoolId = pool.Key.PoolIdentifier,
                        TimerNumber = pool.Key.TimerNumber,
                        RunningTime = runningTime
                    });
                }
                else if (sport == "WaterPolo")
                {
                    WaterPoloTimesMessage rtMessage = new WaterPoloTimesMessage()
                    {
                        PoolId = pool.Key.PoolIdentifier,
                        TimerNumber = pool.Key.TimerNumber,
                        GameTime = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_GT", poolId, null, timerId),
                        ShotTime = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_ST", poolId, null, timerId),
                        TimeoutTime = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_TOT", poolId, null,
                            timerId),
                        HomeExclusionTimeA = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_BTA", poolId,
                            null, timerId),
                        HomeExclusionTimeB = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_BTB", poolId,
                            null, timerId),
                        HomeExclusionTimeC = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_BTC", poolId,
                            null, timerId),
                        GuestExclusionTimeA = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_WTA", poolId,
                            null, timerId),
                        GuestExclusionTimeB = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_WTB", poolId,
                            null, timerId),
                        GuestExclusionTimeC = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_WTC", poolId,
                            null, timerId),
                    };

                    SendViaPipe(rtMessage);
                }
            }

            // Multisport pairs are handled in a separate loop because their values live in another
            // core class with different keys and pool numbering.
            foreach (var pool in _activePools.Where(x =>
                         x.Value && x.Key.PoolIdentifier >= PoolIdentifier.Multisport1 &&
                         x.Key.PoolIdentifier <= PoolIdentifier.Multisport5).ToList())
            {
                // Multisport pools are rebased to start at 1: Multisport1 gives 1 and Multisport3
                // gives 3, whatever their underlying enum values are.
                int? msPoolId = (int)pool.Key.PoolIdentifier - (int)PoolIdentifier.Multisport1 + 1;
                int? msTimerId = pool.Key.TimerNumber - 1;

                string sport = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_HIDDEN_SPORT", msPoolId,
                    null, msTimerId);

                // On the multisport side only water polo has a clock message.
                if (sport == "WaterPolo")
                {
                    WaterPoloTimesMessage rtMessage = new WaterPoloTimesMessage()
                    {
                        PoolId = pool.Key.PoolIdentifier,
                        TimerNumber = pool.Key.TimerNumber,
                        GameTime = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_GameTime", msPoolId,
                            null, msTimerId),
                        ShotTime = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_ShotTime", msPoolId,
                            null, msTimerId),
                        TimeoutTime = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_TimeOutTime", msPoolId,
                            null, msTimerId),
                        HomeExclusionTimeA = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_HomeExclATime",
                            msPoolId, null, msTimerId),
                        HomeExclusionTimeB = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_HomeExclBTime",
                            msPoolId, null, msTimerId),
                        HomeExclusionTimeC = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_HomeExclCTime",
                            msPoolId, null, msTimerId),
                        GuestExclusionTimeA = _core.GetDataItemFromClass("WELVANIX MultiSport",
                            "MSD_WP_GuestExclATime", msPoolId, null, msTimerId),
                        GuestExclusionTimeB = _core.GetDataItemFromClass("WELVANIX MultiSport",
                            "MSD_WP_GuestExclBTime", msPoolId, null, msTimerId),
                        GuestExclusionTimeC = _core.GetDataItemFromClass("WELVANIX MultiSport",
                            "MSD_WP_GuestExclCTime", msPoolId, null, msTimerId),
                    };

                    // There are two separate timeout timers (home and guest). This message only has
                    // one. The NDI overlays use this message to display the timeout, so we need to 
                    // determine which timer is running and use that. There's another message flag for
                    // letting the receiver know which timer to display.
                    if (!string.IsNullOrWhiteSpace(_core.GetDataItemFromClass(
                            "WELVANIX MultiSport", "MSD_WP_HomeTimeoutTime", msPoolId, null, msTimerId)))
                    {
                        // If both timeout clocks are non-blank, Home wins because it is tested
                        // first. If neither is, TimeoutState keeps whatever value the message was
                        // constructed with.
                        rtMessage.TimeoutState = "Home";
                    }
                    else if (!string.IsNullOrWhiteSpace(_core.GetDataItemFromClass(
                                 "WELVANIX MultiSport", "MSD_WP_GuestTimeoutTime", msPoolId, null, msTimerId)))
                    {
                        rtMessage.TimeoutState = "Guest";
                    }

                    SendViaPipe(rtMessage);
                }
            }
        }
        catch (InvalidOperationException e)
        {
            // An InvalidOperationException abandons the rest of this tick's pairs; the next tick
            // starts over from the first one.
            Console.WriteLine(e);
        }

        sp.Stop();
    }

    /// <summary>
    /// Activation flag for each pool and timer pair. StartPipeThread fixes the keys, ProcessMessage
    /// sets the values on the reader thread, and both timer callbacks read them.
    /// </summary>
    private Dictionary<PoolAndTimer, bool> _activePools = new Dictionary<PoolAndTimer, bool>();

    /// <summary>
    /// Make the `DisplayLinkCore` we use to fetch scoreboard values
    /// </summary>
    public NdiScoreboardPipeServer()
    {
        _core = DisplayLinkCore.GetDisplayLinkCore();
    }

    /// <summary>
    /// Writes one message with a Base128 varint length prefix, the same framing PipeReadThread
    /// reads, so a receiver can split a plain byte stream without message mode.
    /// </summary>
    private void SendViaPipe(MessageBase message)
    {
        try
        {
            // Before the reader thread creates the first pipe, the field is null. Locking on null
            // throws ArgumentNullException, which the last catch swallows, so that message is
            // dropped.
            lock (_pipeToServer)
            {
                // Messages sent while no client is attached are dropped, not queued.
                if (_pipeToServer?.IsConnected ?? false)
                {
                    Serializer.SerializeWithLengthPrefix(_pipeToServer, message, PrefixStyle.Base128);
                }
            }
        }
        catch (ObjectDisposedException)
        {
            // We don't want to crash if the app is closed while we're still trying to work.
        }
        catch (InvalidOperationException)
        {
            // If the pipe disconnects, we will get this.
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Sends the full scoreboard state for every active pair. Swimming gets a header plus twelve
    /// lane messages, diving gets its data with judge awards, and water polo gets scores,
    /// exclusions and timeouts. The timer is re-armed at the end.
    /// </summary>
    private void OnLaneDataTimer(object state)
    {
        // Stop the timer until we're done. If we come back around and the timer runs again before we're done,
        // we'll be hanging the app. This keeps that from happening and gives the app a chance to close.
        try
        {
            _laneDataTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
        catch (ObjectDisposedException)
        {
            // During shutdown, we will get this.
            return;
        }

        Stopwatch sp = Stopwatch.StartNew();

        try
        {
            foreach (var pool in _activePools.Where(x =>
                         x.Value && x.Key.PoolIdentifier >= PoolIdentifier.Pool1 &&
                         x.Key.PoolIdentifier <= PoolIdentifier.Pool4).ToList())
            {
                int? poolId = (int)pool.Key.PoolIdentifier;
                int timerId = pool.Key.TimerNumber - 1;

                const string sportKey = "SCBD_SW_HIDDEN_SPORT";
                string sport = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", sportKey, poolId, null,
                    timerId);

                // Swimming sends one header message first, then one message per lane.
                if (sport == "Swimming")
                {
                    SwimmingDataMessage swimmingMessage = new SwimmingDataMessage
                    {
                        PoolId = pool.Key.PoolIdentifier,
                        TimerNumber = pool.Key.TimerNumber,
                        MeetTitle = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_SW_MT",
                            poolId, null, timerId),
                        EventTitle = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_SW_ET",
                            poolId, null, timerId),
                        EventNumber = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_SW_EV",
                            poolId, null, timerId),
                        HeatNumber = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_SW_HT",
                            poolId, null, timerId),
                    };

                    SendViaPipe(swimmingMessage);

                    // All twelve lanes are sent whether or not the pool uses them. An unused lane
                    // carries whatever values the core returns for that slot.
                    for (int laneNo = 1; laneNo <= 12; ++laneNo)
                    {
                        // Lanes 1 to 10 use their own number for lookups, while lanes 11 and 12
                        // read lane slots 23 and 24. RealLaneNumber still reports 1 to 12.
                        int laneNumber = laneNo <= 10 ? laneNo : laneNo + 12;

                        // IsFinishArmed is true only for the exact value A, and IsShowingSplit
                        // only for N. Any other value, including null, gives false.
                        LaneDataMessage laneDataMessage = new LaneDataMessage
                        {
                            PoolId = pool.Key.PoolIdentifier,
                            TimerNumber = pool.Key.TimerNumber,
                            RealLaneNumber = laneNo,
                            DisplayLaneNumber =
                                _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_SW_LN", poolId,
                                    laneNumber, timerId),
                            Place = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_SW_PL", poolId,
                                laneNumber, timerId),
                            Time = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_SW_HIDDEN_TM",
                                poolId, laneNumber, timerId),
                            SplitTime = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_SW_SPL",
                                poolId, laneNumber, timerId),
                            LastName = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_SW_HIDDEN_LNM",
                                poolId, laneNumber, timerId),
                            FirstName = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                                "MM_SW_HIDDEN_FNM", poolId, laneNumber, timerId),
                            Team = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_SW_AF", poolId,
                                laneNumber, timerId),
                            IsFinishArmed = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                                "SCBD_SW_HIDDEN_FARM", poolId, laneNumber, timerId) == "A",
                            IsShowingSplit = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                                "SCBD_SW_HIDDEN_UNIV", poolId, laneNumber, timerId) == "N",
                            LengthsCompleted = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                                "SCBD_SW_LANE_LENGTHS", poolId, laneNumber, timerId),
                        };

                        SendViaPipe(laneDataMessage);
                    }
                }
                else if (sport == "Diving")
                {
                    // IsScoreData and IsPresentationData are true only when the hidden flags read
                    // exactly True, with case-sensitive comparison.
                    DivingDataMessage divingMessage = new DivingDataMessage
                    {
                        PoolId = pool.Key.PoolIdentifier,
                        TimerNumber = pool.Key.TimerNumber,
                        TotalDivers = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_DV_TDIV",
                            poolId, null, timerId),
                        CurrentRound = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_DV_RND",
                            poolId, null, timerId),
                        TotalRounds = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_DV_TRND",
                            poolId, null, timerId),
                        EventTitle = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_DV_ET",
                            poolId, null, timerId),
                        EventTitleShort = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_DV_ETS",
                            poolId, null, timerId),
                        DiveNumber = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_DV_DNP",
                            poolId, null, timerId),
                        DegreeOfDifficulty = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_DV_DD",
                            poolId, null, timerId),
                        CurrentDiverTotal = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_CDT", poolId, null, timerId),
                        DiveDescription = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_DV_DL",
                            poolId, null, timerId),
                        DiveDescriptionShort = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_DS", poolId, null, timerId),
                        AwardToOvertakeLeader = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_OS", poolId, null, timerId),
                        PointsToOvertakeLeader = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_OP", poolId, null, timerId),
                        CurrentDiverScore = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_AWD", poolId, null, timerId),
                        IsScoreData = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_HIDDEN_SHOW_SCORES", poolId, null, timerId) == "True",
                        IsPresentationData = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_HIDDEN_SHOW_PRES", poolId, null, timerId) == "True",
                        CurrentDiverNumber = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_CDN", poolId, null, timerId),
                        CurrentDiverTeam = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_DV_AF",
                            poolId, null, timerId),
                        CurrentDiverName = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_DV_NM",
                            poolId, null, timerId),
                        CurrentRank = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_HIDDEN_CRNK", poolId, null, timerId),
                        PreviousRoundRank = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_HIDDEN_LRNK", poolId, null, timerId),
                        PreviousRound = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_DV_HIDDEN_PRND", poolId, null, timerId),
                    };

                    // Judge awards and cast-out flags are built as comma-separated lists in judge
                    // order, each entry followed by a comma.
                    StringBuilder judges = new StringBuilder();
                    StringBuilder castOut = new StringBuilder();

                    for (int judgeNo = 1; judgeNo <= 11; ++judgeNo)
                    {
                        // Judges 1 through 9 are in columns 1 through 9. Judges 10 and 11 are
                        // in columns 27 and 28.
                        int columnNumber = (judgeNo < 10) ? (judgeNo) : (judgeNo + 17);

                        judges.AppendFormat("{0},",
                            _core.GetDataItemFromClass(
                                "WELVANIX Aquatic Sports", "SCBD_DV_JA", poolId, columnNumber, timerId));
                        // Each cast-out entry is True when the cast cell equals none in any letter
                        // case, and False otherwise. A bool always renders as True or False here.
                        castOut.AppendFormat("{0},",
                            string.Equals(_core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                                    "SCBD_DV_CAST", poolId, columnNumber, timerId),
                                "none", StringComparison.OrdinalIgnoreCase).ToString(CultureInfo.InvariantCulture));
                    }

                    // TrimEnd removes every trailing comma, not just the last one, so blank
                    // trailing awards vanish. Awards 7.0 and 6.5 followed by nine blanks give
                    // 7.0,6.5,,,,,,,,,, and then 7.0,6.5. Blanks before a filled award keep their
                    // place.
                    divingMessage.JudgesAwards = judges.ToString().TrimEnd(',');
                    // Cast-out entries are never blank, so this list always keeps all eleven
                    // entries.
                    divingMessage.JudgesCastOut = castOut.ToString().TrimEnd(',');

                    SendViaPipe(divingMessage);
                }
                else if (sport == "WaterPolo")
                {
                    // The aquatic water polo message leaves Period and the partial timeout counts
                    // unset; only the multisport version below fills them.
                    WaterPoloDataMessage waterPoloMessage = new WaterPoloDataMessage
                    {
                        PoolId = pool.Key.PoolIdentifier,
                        TimerNumber = pool.Key.TimerNumber,
                        HomeScore = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_SB",
                            poolId, null, timerId),
                        GuestScore = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_SW",
                            poolId, null, timerId),
                        HomeExclusionPlayerA = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_WP_BPA", poolId, null, timerId),
                        HomeExclusionPlayerB = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_WP_BPB", poolId, null, timerId),
                        HomeExclusionPlayerC = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_WP_BPC", poolId, null, timerId),
                        GuestExclusionPlayerA = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_WP_WPA", poolId, null, timerId),
                        GuestExclusionPlayerB = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_WP_WPB", poolId, null, timerId),
                        GuestExclusionPlayerC = _core.GetDataItemFromClass("WELVANIX Aquatic Sports",
                            "SCBD_WP_WPC", poolId, null, timerId),
                        HomeFullTimeouts = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_TOB",
                            poolId, null, timerId),
                        GuestFullTimeouts = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "SCBD_WP_TOW",
                            poolId, null, timerId),
                        HomeTeamName = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_WP_BAF",
                            poolId, null, timerId),
                        GuestTeamName = _core.GetDataItemFromClass("WELVANIX Aquatic Sports", "MM_WP_WAF",
                            poolId, null, timerId),
                    };

                    SendViaPipe(waterPoloMessage);
                }
            }

            foreach (var pool in _activePools.Where(x =>
                         x.Value && x.Key.PoolIdentifier >= PoolIdentifier.Multisport1 &&
                         x.Key.PoolIdentifier <= PoolIdentifier.Multisport5).ToList())
            {
                // Uses the same rebasing as the clock callback, so Multisport1 is pool 1 in the
                // core.
                int? msPoolId = (int)pool.Key.PoolIdentifier - (int)PoolIdentifier.Multisport1 + 1;
                int msTimerId = pool.Key.TimerNumber - 1;

                const string sportKey = "MSD_HIDDEN_SPORT";
                string msSport = _core.GetDataItemFromClass("WELVANIX MultiSport", sportKey, msPoolId, null,
                    msTimerId);

                if (msSport == "WaterPolo")
                {
                    WaterPoloDataMessage msWaterPoloMessage = new WaterPoloDataMessage
                    {
                        PoolId = pool.Key.PoolIdentifier,
                        TimerNumber = pool.Key.TimerNumber,
                        Period = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_Period", msPoolId,
                            null, msTimerId),
                        HomeScore = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_HomeScore",
                            msPoolId, null, msTimerId),
                        GuestScore = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_GuestScore",
                            msPoolId, null, msTimerId),
                        HomeExclusionPlayerA = _core.GetDataItemFromClass("WELVANIX MultiSport",
                            "MSD_WP_HomeExclAPlayer", msPoolId, null, msTimerId),
                        HomeExclusionPlayerB = _core.GetDataItemFromClass("WELVANIX MultiSport",
                            "MSD_WP_HomeExclBPlayer", msPoolId, null, msTimerId),
                        HomeExclusionPlayerC = _core.GetDataItemFromClass("WELVANIX MultiSport",
                            "MSD_WP_HomeExclCPlayer", msPoolId, null, msTimerId),
                        GuestExclusionPlayerA = _core.GetDataItemFromClass("WELVANIX MultiSport",
                            "MSD_WP_GuestExclAPlayer", msPoolId, null, msTimerId),
                        GuestExclusionPlayerB = _core.GetDataItemFromClass("WELVANIX MultiSport",
                            "MSD_WP_GuestExclBPlayer", msPoolId, null, msTimerId),
                        GuestExclusionPlayerC = _core.GetDataItemFromClass("WELVANIX MultiSport",
                            "MSD_WP_GuestExclCPlayer", msPoolId, null, msTimerId),
                        HomeFullTimeouts = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_HomeTOL",
                            msPoolId, null, msTimerId),
                        GuestFullTimeouts = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_GuestTOL",
                            msPoolId, null, msTimerId),
                        HomePartialTimeouts = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_HomePTOL",
                            msPoolId, null, msTimerId),
                        GuestPartialTimeouts = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSD_WP_GuestPTOL",
                            msPoolId, null, msTimerId),
                        HomeTeamName = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSG_WP_HomeTeamName",
                            msPoolId, null, msTimerId),
                        GuestTeamName = _core.GetDataItemFromClass("WELVANIX MultiSport", "MSG_WP_GuestTeamName",
                            msPoolId, null, msTimerId),
                    };

                    SendViaPipe(msWaterPoloMessage);
                }
            }
        }
        catch (InvalidOperationException e)
        {
            // As in the clock callback, this abandons the rest of the pass, but the timer is still
            // re-armed below.
            Console.WriteLine(e);
        }

        sp.Stop();

        // Re-enable the timer. It can take some time to get all the values we need, so we don't let it run
        // in the background.
        try
        {
            // Re-arming after the work leaves a 250 ms gap between the end of one pass and the
            // start of the next, however long the pass took.
            _laneDataTimer.Change(new TimeSpan(0, 0, 0, 0, 250), new TimeSpan(0, 0, 0, 0, -1));
        }
        catch (ObjectDisposedException)
        {
            // During shutdown, we will get this.
        }
    }

    /// <summary>
    /// Serves one client at a time. It creates the pipe, waits for a client and reads messages
    /// until the stream ends. It then closes the pipe and waits for the next client, unless the
    /// last message was quit or shutdown has begun.
    /// </summary>
    private void PipeReadThread(ref bool shouldExit)
    {
        // _closing is only checked here. A blocked wait or read ends through the exception that
        // Dispose causes by closing the pipe, not through this flag.
        while (!_closing)
        {
            try
            {
                // maxNumberOfServerInstances is 1, so creating a new instance throws IOException
                // while a previous one still holds the name; the catch below waits 500 ms and
                // retries.
                // Message mode exists only on Windows; elsewhere a byte stream serves, as every
                // message carries its own length prefix.
                _pipeToServer = new NamedPipeServerStream("LanviTia.StreamingScoreboard.DLPipe",
                    PipeDirection.InOut, 1,
                    Environment.OSVersion.Platform == PlatformID.Win32NT ? PipeTransmissionMode.Message : PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous);
            }
            catch (System.IO.IOException)
            {
                // Whatever is already using the target named pipe didn't close yet. Wait a while 
                // and try again.
                Thread.Sleep(500);
                continue;
            }

            try
            {
                // Blocks until a client connects. Any failure, such as the pipe being closed by
                // Dispose, ends the thread.
                _pipeToServer.WaitForConnection();
            }
            catch
            {
                break;
            }

            while (true)
            {
                MessageBase inbound;
                try
                {
                    // Blocks until a whole length-prefixed message arrives, so the client must use
                    // the same Base128 framing that SendViaPipe writes.
                    inbound = Serializer.DeserializeWithLengthPrefix<MessageBase>(
                        _pipeToServer, PrefixStyle.Base128);
                }
                catch (ObjectDisposedException)
                {
                    // If we are shutting down we will be here.
                    return;
                }

                // A null result means the stream ended without another message, which is how a
                // client disconnect shows up here.
                if (inbound == null)
                {
                    // This happens after the server app closes, normally.
                    break;
                }

                // process command
                shouldExit = ProcessMessage(inbound);
            }

            // Each message overwrites shouldExit, so only the last one before the disconnect
            // counts. A quit followed by any other message does not stop the thread. On this exit
            // the pipe is left open for Dispose to close.
            if (shouldExit)
            {
                break;
            }

            // Closing the old instance frees the pipe name, so the next loop pass can create a new
            // server for another client.
            _pipeToServer.Close();
            _pipeToServer.Dispose();
        }
    }

    /// <summary>
    /// False while no pipe exists yet or no client is attached.
    /// </summary>
    internal bool IsConnected => _pipeToServer?.IsConnected ?? false;

    #endregion

    #region Message Processing

    /// <summary>
    /// Returns true only for a quit message. Activation messages update the table, and any other
    /// message has its text printed.
    /// </summary>
    private bool ProcessMessage(MessageBase message)
    {
        if (message is ActivatePoolMessage activatePoolMessage)
        {
            PoolAndTimer poolAndTimer = new PoolAndTimer(
                activatePoolMessage.PoolId, activatePoolMessage.TimerNumber);
            // Pairs outside the table, such as pool None or timer 5, are ignored, so the key set
            // never grows after StartPipeThread.
            if (_activePools.ContainsKey(poolAndTimer))
            {
                _activePools[poolAndTimer] = activatePoolMessage.IsActive;
            }
        }
        else if (string.Equals(message.Data, "quit", StringComparison.InvariantCultureIgnoreCase))
        {
            // ActivatePoolMessage is tested first, so its Data is never checked for quit. The
            // match ignores letter case.
            return true;
        }
        else
        {
            // Most of the messages come from the Scoreboard App. They don't do anything
            // but provide onscreen information/feedback. That goes here.
            Console.WriteLine(message.Data ?? "");
        }

        return false;
    }

    #endregion

    #region Implement Dispose Logic

    /// <summary>
    /// Only the disposing path does any work. _closing is set before the pipe closes, so the
    /// reader's outer loop stops instead of creating a fresh pipe after its wait or read fails.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _closing = true;
            // Closing the pipe wakes the reader thread out of its blocking wait or read.
            _pipeToServer?.Close();
            _pipeToServer?.Dispose();
            _runningTimeTimer?.Dispose();
            // The lane timer is disposed 300 ms after the other resources. A lane pass still
            // running at that point gets ObjectDisposedException from Change, which the callback
            // catches.
            Thread.Sleep(300);
            _laneDataTimer?.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    /// <summary>
    /// Thread running PipeReadThread, set once in StartPipeThread.
    /// </summary>
    private Thread _readThread;
    /// <summary>
    /// Set by Dispose to stop the reader's outer loop from creating new pipe instances.
    /// </summary>
    private bool _closing;
}
}
