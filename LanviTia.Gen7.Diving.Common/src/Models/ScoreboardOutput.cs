/*
 * Drives one physical scoreboard by turning dive results, leaderboards, time of day and clear
 * commands into bytes through the selected IScoreboardProtocol and writing them to the
 * IScoreboardOutputDevice. The protocol is picked from the types the device allows, and a
 * PropertyChanged handler keeps SelectedProtocolName and Protocol in step. The last dive,
 * leaderboard event and sort order are kept so that a 15-second repeat timer can resend the dive
 * and ScrollTimerTick can page through the leaderboard. _lockObject guards the scroll counters and
 * page count between those timer paths and leaderboard updates. An output named as the judges
 * interface hub also pushes leaderboards to an IJudgesControl in 16-diver pages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Events;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.JudgesControlData;
using Prism.Events;
using Prism.Ioc;

namespace LanviTia.Gen7.Diving.Common.Models
{
    public class ScoreboardOutput : ModelBase, IScoreboardOutput, IDisposable
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly object _lockObject = new object();
        /// <summary>
        /// Pairs of protocol display name and protocol type, filled by SetAvailableProtocols from
        /// the device's allowed types.
        /// </summary>
        private List<Tuple<string, Type>> _availableProtocols;
        /// <summary>
        /// _counter counts ScrollTimerTick calls since the last scroll, while _scrollCount counts
        /// scrolls and picks the page shown.
        /// </summary>
        private int _counter;
        private string _currentTimeOfDay;
        private Guid _guid;
        private bool _isDisposed;
        private IJudgesControl _judgesControl;
        private Dive _lastDive;
        private DivingEvent _lastLeaderboardEvent;
        private DiverSortOrder _lastLeaderboardSortOrder;
        private string _name;
        private IScoreboardOutputDevice _outputDevice;
        /// <summary>
        /// Number of leaderboard pages the scored divers fill. UpdateLeaderboardInternal sets it
        /// and ScrollLeaderboard uses it as the modulus.
        /// </summary>
        private int _pagesRequired;
        private IScoreboardProtocol _protocol;
        private Timer _repeatTimer;
        private int _scrollCount;
        private int _scrollTime;
        private Tuple<string, Type> _selectedProtocolName;
        private string _serialNumber;
        private SubscriptionToken _timeOfDayEventSubscriptionToken;

        public ScoreboardOutput(string name, string serialNumber, IScoreboardProtocol protocol, IScoreboardOutputDevice outputDevice, IContainerProvider containerProvider, IEventAggregator eventAggregator)
        {
            _containerProvider = containerProvider;
            _name = name;
            _serialNumber = serialNumber;
            _outputDevice = outputDevice;
            _eventAggregator = eventAggregator;

            // Fires every 15 seconds from construction on, repeating, so that protocols needing
            // regular updates get the last dive or a clear resent.
            _repeatTimer = new Timer(15000)
            {
                AutoReset = true,
                Enabled = true
            };
            _repeatTimer.Elapsed += RepeatTimerOnElapsed;

            // Needs _outputDevice to be set above because it reads the device's allowed protocols.
            // It may already assign Protocol and SelectedProtocolName from a single or default
            // protocol.
            SetAvailableProtocols();

            // A protocol passed in overrides the one picked from the device. The name pair is
            // rebuilt here by hand because the sync handler is not attached yet.
            if (protocol != null) Protocol = protocol;
            if (Protocol != null) SelectedProtocolName = new Tuple<string, Type>(Protocol.Name, Protocol.GetType());

            // Only the output whose name equals the JudgesInterfaceHub resource gets an
            // IJudgesControl. A non-null value switches leaderboard updates to the judges path.
            if (Name == Resources.JudgesInterfaceHub)
            {
                _judgesControl = _containerProvider.Resolve<IJudgesControl>();
            }

            _timeOfDayEventSubscriptionToken = _eventAggregator.GetEvent<NewTimeOfDayEvent>().Subscribe(SendTimeOfDay);

            // Attached after the constructor's own assignments, so those do not trigger a second
            // protocol resolution.
            PropertyChanged += OnPropertyChanged;

            // Runs the Required checks once, so a missing protocol is reported even when neither
            // setter ran.
            ValidateProperty(nameof(SelectedProtocolName), SelectedProtocolName);
            ValidateProperty(nameof(Protocol), Protocol);
        }

        public List<Tuple<string, Type>> AvailableProtocols
        {
            get => _availableProtocols ?? (_availableProtocols = new List<Tuple<string, Type>>());
            set => SetProperty(ref _availableProtocols, value);
        }

        public int ScrollTime
        {
            get => _scrollTime;
            set => SetProperty(ref _scrollTime, value);
        }

        [Required]
        public Tuple<string, Type> SelectedProtocolName
        {
            get => _selectedProtocolName;
            set => ValidateAndSetProperty(ref _selectedProtocolName, value);
        }

        /// <summary>
        /// Remembers the time string and, when a protocol is set, writes its encoded form to the
        /// device on the caller's thread.
        /// </summary>
        public void SendTimeOfDay(string obj)
        {
            _currentTimeOfDay = obj;
            if (Protocol != null)
            {
                var write = Protocol.SendTimeOfDay(obj);
                OutputDevice?.Write(write);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #region IScoreboardOutput

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public Guid Guid
        {
            get => _guid;
            set => SetProperty(ref _guid, value);
        }

        public string SerialNumber
        {
            get => _serialNumber;
            set => SetProperty(ref _serialNumber, value);
        }

        [Required]
        public IScoreboardProtocol Protocol
        {
            get => _protocol;
            set => ValidateAndSetProperty(ref _protocol, value);
        }

        public IScoreboardOutputDevice OutputDevice
        {
            get => _outputDevice;
            set => SetProperty(ref _outputDevice, value);
        }

        /// <summary>
        /// Encodes the dive on the calling thread and hands only the device write to the thread
        /// pool. With no protocol nothing is stored or sent; otherwise the dive is kept for the
        /// repeat timer.
        /// </summary>
        public Task SendDiveResultAsync(Dive dive)
        {
            if (Protocol == null) return Task.CompletedTask;

            var data = Protocol.SendDiveResult(dive);

            _lastDive = dive;

            return Task.Run(() =>
            {
                OutputDevice?.Write(data);
            });
        }

        /// <summary>
        /// The event and sort order are stored before any branch so that later scrolling uses them.
        /// With a judges control the judges path replaces the plain path entirely; without a
        /// protocol nothing is written.
        /// </summary>
        public Task UpdateLeaderboardAsync(DivingEvent divingEvent, DiverSortOrder sortOrder, DivingSettings settings)
        {
            _lastLeaderboardEvent = divingEvent;
            _lastLeaderboardSortOrder = sortOrder;

            if (_judgesControl != null)
            {
                var dataJudgesControl = UpdateLeaderboardJudgesControlInternal(divingEvent, sortOrder, settings);
                return Task.Run(() =>
                {
                    OutputDevice?.Write(dataJudgesControl);
                });
            }

            if (Protocol == null) return Task.CompletedTask;

            var data = UpdateLeaderboardInternal(divingEvent, sortOrder, settings);
            return Task.Run(() => { OutputDevice?.Write(data); });
        }

        /// <summary>
        /// Every ScrollTime-th call moves to the next page; with ScrollTime 5, the 5th, 10th and
        /// 15th calls scroll. The counter is already 1 after the first increment, so with
        /// ScrollTime 0 it never matches.
        /// </summary>
        public void ScrollTimerTick()
        {
            lock (_lockObject)
            {
                _counter++;
                if (_counter == _scrollTime)
                {
                    _scrollCount++;
                    _counter = 0;
                    ScrollLeaderboard();
                }
            }
        }

        public void ClearScoreboard()
        {
            // With the last dive dropped, the repeat timer sends clears instead of the old result.
            _lastDive = null;

            if (Protocol != null)
            {
                var data = Protocol.ClearScoreboard();
                if (OutputDevice != null) OutputDevice.Write(data);
            }
        }

        public void ClearLeaderboard()
        {
            // Forgets the leaderboard event and passes null to the judges control and a clear to
            // the board. The stored sort order and page count stay as they were.
            _lastLeaderboardEvent = null;

            if (_judgesControl != null)
            {
                _judgesControl.SetFullLeaderInfo(null);
            }

            if (Protocol != null)
            {
                var data = Protocol.ClearLeaderboard();
                if (OutputDevice != null) OutputDevice.Write(data);
            }
        }

        /// <summary>
        /// Delegates to the device, so OutputDevice must be set.
        /// </summary>
        public bool IsInitialized => OutputDevice.IsInitialized;
        #region IDisposable

        /// <summary>
        /// _isDisposed turns repeated calls into no-ops. Managed resources are released only on the
        /// Dispose path; from the finalizer only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (!_isDisposed)
            {
                if (isDisposing)
                {
                    // Unsubscribing and detaching the timer handler first stops new time-of-day
                    // and repeat writes before the device itself is disposed.
                    _eventAggregator.GetEvent<NewTimeOfDayEvent>().Unsubscribe(_timeOfDayEventSubscriptionToken);
                    _repeatTimer.Elapsed -= RepeatTimerOnElapsed;
                    _repeatTimer.Dispose();
                    OutputDevice.Dispose();
                }
            }

            _isDisposed = true;
        }

        ~ScoreboardOutput()
        {
            Dispose(false);
        }

        #endregion

        #endregion

        #region Event Handlers

        /// <summary>
        /// Choosing a name resolves a fresh protocol of that type from the container, and setting a
        /// protocol rebuilds the name pair. The handler detaches itself around each mirrored set so
        /// the resulting PropertyChanged does not bounce back and loop.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == nameof(SelectedProtocolName))
            {
                PropertyChanged -= OnPropertyChanged;
                Protocol = (IScoreboardProtocol) _containerProvider.Resolve(SelectedProtocolName.Item2);
                PropertyChanged += OnPropertyChanged;
            }
            else if (propertyChangedEventArgs.PropertyName == nameof(Protocol))
            {
                PropertyChanged -= OnPropertyChanged;
                SelectedProtocolName = new Tuple<string, Type>(Protocol.Name, Protocol.GetType());
                PropertyChanged += OnPropertyChanged;
            }
        }

        /// <summary>
        /// Runs on a timer thread. The lock keeps this from interleaving with scroll and
        /// leaderboard updates, although the dive write itself runs later on the thread pool.
        /// </summary>
        private void RepeatTimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            if (!Protocol.RequiresRegularUpdates) return;

            lock (_lockObject)
            {
                if (_lastDive == null)
                {
                    ClearScoreboard();
                }
                else
                {
                    SendDiveResultAsync(_lastDive);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Skips protocols that cannot scroll and waits until a leaderboard update has set a page
        /// count.
        /// </summary>
        private void ScrollLeaderboard()
        {
            if (Protocol == null || !Protocol.CanScroll) return;

            if (Protocol.LeaderboardSlots != null && _pagesRequired != 0)
            {
                // Pages wrap around: with 3 pages of 6 slots, scroll counts 1, 2, 3 and 4 start at
                // positions 6, 12, 0 and 6.
                var startPosition = _scrollCount%_pagesRequired*Protocol.LeaderboardSlots.Value;

                var numberToDisplay = Protocol.LeaderboardSlots.Value;

                var data = Protocol.ScrollLeaderboard(startPosition, _lastLeaderboardSortOrder, numberToDisplay);

                if (OutputDevice != null) OutputDevice.Write(data);
            }
        }

        /// <summary>
        /// Lists each allowed protocol type, resolving one instance only to read its name and
        /// IsDefault. Licensed protocol types are listed only when the feature toggle makes the
        /// alternate scoreboard available. With no output device the list stays empty.
        /// </summary>
        private void SetAvailableProtocols()
        {
            var featureToggle = _containerProvider.Resolve<IFeatureToggle>();

            if (OutputDevice != null)
            {
                Tuple<string, Type> defaultProtocol = null;
                foreach (var type in OutputDevice.AllowedProtocols)
                {
                    if (!typeof(IScoreboardProtocolLicensed).GetTypeInfo().IsAssignableFrom(type.GetTypeInfo()) || featureToggle.IsAlternateScoreboardAvailable)
                    {
                        var x = (IScoreboardProtocol) _containerProvider.Resolve(type);
                        var availableProtocol = new Tuple<string, Type>(x.Name, type);
                        AvailableProtocols.Add(availableProtocol);
                        if (x.IsDefault) defaultProtocol = availableProtocol;
                    }
                }

                // A device with exactly one allowed protocol gets it selected outright. Otherwise
                // the protocol flagged IsDefault, if one was listed, is resolved and assigned.
                if (OutputDevice.AllowedProtocols.Count == 1)
                {
                    var scoreboardProtocol = (IScoreboardProtocol) _containerProvider.Resolve(OutputDevice.AllowedProtocols.First());
                    Protocol = scoreboardProtocol;
                    SelectedProtocolName = new Tuple<string, Type>(scoreboardProtocol.Name, OutputDevice.AllowedProtocols.First());
                }
                else if (defaultProtocol != null)
                {
                    var scoreboardProtocol = (IScoreboardProtocol) _containerProvider.Resolve(defaultProtocol.Item2);
                    Protocol = scoreboardProtocol;
                    SelectedProtocolName = new Tuple<string, Type>(scoreboardProtocol.Name, OutputDevice.AllowedProtocols.First());
                }
            }
        }

        #endregion

        /// <summary>
        /// Does nothing unless a protocol is set and reports SupportsRemapping; a null Protocol
        /// makes the comparison not true.
        /// </summary>
        public void ShowMappings(IDictionary<int, int?> mappings, DivingSettings settings)
        {
            if (Protocol?.SupportsRemapping != true)
            {
                return;
            }

            var data = Protocol.ShowMappings(mappings, settings);
            OutputDevice?.Write(data);
        }

        public override string ToString()
        {
            return $"{Name} ({SerialNumber})";
        }

        /// <summary>
        /// Runs under the lock so that the scroll counters and page count change atomically with
        /// respect to ScrollTimerTick. Resetting both counters makes scrolling start again from the
        /// first page after each update.
        /// </summary>
        private IList<byte> UpdateLeaderboardInternal(DivingEvent divingEvent, DiverSortOrder sortOrder,
            DivingSettings settings)
        {
            lock (_lockObject)
            {
                _counter = 0;
                _scrollCount = 0;

                // The page count is recomputed only for a non-null event and a protocol with a
                // non-zero slot count; otherwise the previous count stays.
                if (divingEvent != null && Protocol.LeaderboardSlots != null && Protocol.LeaderboardSlots != 0)
                {
                    int divers;

                    // Only divers that are neither cut nor alternates and have a total score are
                    // counted. The count is limited to the current diver's sub-event by
                    // SubEventKey when that is non-zero, else by SubEventId when non-zero, else it
                    // covers the whole event.
                    if (divingEvent.CurrentDiver != null && divingEvent.CurrentDiver.SubEventKey != 0)
                    {
                        divers = divingEvent.Divers.Count(
                            d => d.IsCut == false && d.IsAlternate == false && d.TotalScore != null &&
                                 d.SubEventKey == divingEvent.CurrentDiver.SubEventKey);
                    }
                    else if (divingEvent.CurrentDiver != null && divingEvent.CurrentDiver.SubEventId != 0)
                    {
                        divers = divingEvent.Divers.Count(
                            d => d.IsCut == false && d.IsAlternate == false && d.TotalScore != null &&
                                 d.SubEventId == divingEvent.CurrentDiver.SubEventId);
                    }
                    else
                    {
                        divers = divingEvent.Divers
                            .Count(d => d.IsCut == false && d.IsAlternate == false &&
                                        d.TotalScore != null);
                    }

                    // A result of 0 is raised to 1, so the modulo in ScrollLeaderboard never
                    // divides by zero.
                    _pagesRequired = divers.RoundUp((int) Protocol.LeaderboardSlots) /
                                     (int) Protocol.LeaderboardSlots;
                    if (_pagesRequired == 0) _pagesRequired = 1;
                }

                return Protocol.UpdateLeaderboard(divingEvent, sortOrder, settings);
            }
        }

        /// <summary>
        /// Sends the leaderboard to the judges control in 16-diver pages 2 seconds apart, then
        /// shows the first page again. It still returns the protocol's leaderboard bytes for the
        /// board. Without an event or current diver it returns an empty byte list and sends nothing
        /// to the judges.
        /// </summary>
        private IList<byte> UpdateLeaderboardJudgesControlInternal(DivingEvent divingEvent, DiverSortOrder sortOrder,
            DivingSettings settings)
        {
            if (divingEvent?.CurrentDiver == null)
            {
                return new List<byte>();
            }

            IEnumerable<Diver> eventDivers;

            if (divingEvent.CurrentDiver.SubEventKey != 0)
            {
                eventDivers = divingEvent.Divers.Where(
                    d => d.IsCut == false && d.IsAlternate == false &&
                         d.SubEventKey == divingEvent.CurrentDiver.SubEventKey);
            }
            else if (divingEvent.CurrentDiver.SubEventId != 0)
            {
                eventDivers = divingEvent.Divers.Where(
                    d => d.IsCut == false && d.IsAlternate == false &&
                         d.SubEventId == divingEvent.CurrentDiver.SubEventId);
            }
            else
            {
                eventDivers = divingEvent.Divers
                    .Where(d => d.IsCut == false && d.IsAlternate == false);
            }

            // ByRank drops unscored divers and orders by total score, highest first. ByOrder keeps
            // all divers and orders them by Order. Any other sort order throws.
            switch (sortOrder)
            {
                case DiverSortOrder.ByRank:
                    eventDivers = eventDivers.Where(d => d.TotalScore != null).OrderByDescending(d => d.TotalScore);
                    break;
                case DiverSortOrder.ByOrder:
                    eventDivers = eventDivers.OrderBy(d => d.Order);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(sortOrder), sortOrder, null);
            }

            // At most 127 divers are taken. ToList fixes the list, so every delayed page reads the
            // same snapshot.
            var chunk = eventDivers.Take(127).ToList();

            // Null is passed before the first page, as ClearLeaderboard does. Page 1 goes out at
            // once with page index 0.
            _judgesControl.SetFullLeaderInfo(null);
            _judgesControl.SetFullLeaderInfo(chunk.Take(16).Select(d => d.GetLeaderInfo(divingEvent.CurrentRound, sortOrder, 0)).ToList());
            var i = 1;
            // With 40 divers, max is 40/16+1 = 3, so pages 2 and 3 (divers 17–32 and 33–40) go out
            // after 4 and 6 seconds.
            var max = chunk.Count / 16 + 1;
            while (i < max)
            {
                i++;

                // page copies i so each delayed continuation keeps its own page number rather than
                // the loop's final value.
                var page = i;
                Task.Delay(i * 2000).ContinueWith(t =>
                {
                    _judgesControl.SetFullLeaderInfo(chunk.Skip(16 * (page - 1)).Take(16)
                        .Select(d => d.GetLeaderInfo(divingEvent.CurrentRound, sortOrder, page - 1))
                        .ToList());
                });
            }


            // One step after the last page the first page is shown again; for 40 divers that
            // happens at 8 seconds.
            i++;
            Task.Delay(i * 2000).ContinueWith(t =>
            {
                _judgesControl.SetFullLeaderInfo(
                    chunk.Take(16).Select(d => d.GetLeaderInfo(divingEvent.CurrentRound, sortOrder, 0)).ToList());
            });

            return Protocol.UpdateLeaderboard(divingEvent, sortOrder, settings);
        }
    }
}
