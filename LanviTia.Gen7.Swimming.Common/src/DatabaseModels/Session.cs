using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using LanviTia.CommonData.Attributes;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Settings;
using Newtonsoft.Json;
using LanviTia.Gen7.Swimming.Common.Properties;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
    /// <summary>
    /// Represents a swimming session with all related settings and events
    /// </summary>
    public class Session : ModelBase, IFormattable
    {
        private string _alwaysOffLanesString;
        private int _dayOfMeet;
        private ObservableCollection<SwimEvent> _events;
        private LaneMapping _farEndLaneMapping;
        private FirstLane _firstLane;
        private LaneMapping _laneMapping;
        private int _lanesInPool;
        private SwimMeet _meet;
        private int _poolLength;
        private PoolUnit _poolUnit;
        private int? _serialConfigId;
        private string _serialCourseConfigIdsString;
        private int _sessionNumber;
        private SessionSpecificSettings _settings;
        private List<StartList> _startLists;
        private DateTime? _startTime;
        private string _tag;

        public Session()
        {
            AlwaysOffLanesString = string.Empty;
            // Four zeros give SerialCourseConfigIds four slots, so courses 1 to 4 resolve by
            // default; Get and SetSerialCourseConfigId reject or ignore any course past the list
            // length.
            SerialCourseConfigIdsString = "0,0,0,0";
            Settings = new SessionSpecificSettings();
        }

        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        [Obsolete]
        public ReadOnlyCollection<int> AlwaysOffLanes
        {
            get
            {
                // Blank or whitespace yields an empty list; any non-numeric entry makes int.Parse
                // throw on read, for example "1,,3".
                return string.IsNullOrWhiteSpace(AlwaysOffLanesString)
                    ? new ReadOnlyCollection<int>(new List<int>())
                    : new ReadOnlyCollection<int>(
                        AlwaysOffLanesString.Split(',').Select(int.Parse).ToList());
            }
            // Stores the lanes as a comma list, e.g. {2, 7} becomes "2,7"; an empty collection
            // stores an empty string, which reads back as no lanes.
            set { AlwaysOffLanesString = string.Join(",", value); }
        }

        [Obsolete]
        public string AlwaysOffLanesString
        {
            get => _alwaysOffLanesString;
            set
            {
                // AlwaysOffLanes is computed from this string, so its change must be raised too or
                // bindings keep showing the old list.
                if (SetProperty(ref _alwaysOffLanesString, value))
                    RaisePropertyChanged(nameof(AlwaysOffLanes));
            }
        }

        /// <summary>
        /// Get or set the day of the meet this session takes place
        /// </summary>
        public int DayOfMeet
        {
            get => _dayOfMeet;
            set => SetProperty(ref _dayOfMeet, value);
        }

        /// <summary>
        /// The string to display in the scoreboard for this session
        /// </summary>
        public string DisplayName => ToString();

        /// <summary>
        /// Get or set the swim events in this session
        /// </summary>
        public ObservableCollection<SwimEvent> Events
        {
            // Created lazily so callers such as UpdateEvents can enumerate and add without a null
            // check, even after deserialisation leaves the field unset.
            get => _events ?? (_events = new ObservableCollection<SwimEvent>());
            set => SetProperty(ref _events, value);
        }

        [Obsolete]
        public LaneMapping FarEndLaneMapping
        {
            get => _farEndLaneMapping;
            set => SetProperty(ref _farEndLaneMapping, value);
        }

        [Obsolete]
        public FirstLane FirstLane
        {
            get => _firstLane;
            set => SetProperty(ref _firstLane, value);
        }

        [Obsolete]
        public LaneMapping LaneMapping
        {
            get => _laneMapping;
            set => SetProperty(ref _laneMapping, value);
        }

        [Obsolete]
        public int LanesInPool
        {
            get => _lanesInPool;
            set => SetProperty(ref _lanesInPool, value);
        }

        /// <summary>
        /// The number and any tag on a display string format
        /// </summary>
        public string NumberAndTag =>
            string.IsNullOrWhiteSpace(Tag) ? $"{SessionNumber}" : $"{SessionNumber}, {Tag} ";

        [Obsolete]
        public int PoolLength
        {
            get => _poolLength;
            set => SetProperty(ref _poolLength, value);
        }

        [Obsolete]
        public PoolUnit PoolUnit
        {
            get => _poolUnit;
            set => SetProperty(ref _poolUnit, value);
        }

        [Obsolete]
        public int? SerialConfigId
        {
            get => _serialConfigId;
            set => SetProperty(ref _serialConfigId, value);
        }

        [IgnoreDataMember]
        [EntityExclusion]
        [JsonIgnore]
        public ReadOnlyCollection<int> SerialCourseConfigIds
        {
            get
            {
                // Same parsing rule as AlwaysOffLanes: blank gives an empty list, and a
                // non-numeric entry throws on read.
                return string.IsNullOrWhiteSpace(SerialCourseConfigIdsString)
                    ? new ReadOnlyCollection<int>(new List<int>())
                    : new ReadOnlyCollection<int>(
                        SerialCourseConfigIdsString.Split(',').Select(int.Parse).ToList());
            }
            set { SerialCourseConfigIdsString = string.Join(",", value); }
        }

        public string SerialCourseConfigIdsString
        {
            get => _serialCourseConfigIdsString;
            set
            {
                // SerialCourseConfigIds is derived from this string, so its change is raised
                // alongside it.
                if (SetProperty(ref _serialCourseConfigIdsString, value))
                    RaisePropertyChanged(nameof(SerialCourseConfigIds));
            }
        }

        /// <summary>
        /// Gen7 only - Session number which may be different than the meet schedule. The tabulator
        /// will use this session number for determining if a session is on deck, next or waiting.
        /// </summary>
        public int SessionNumber
        {
            get => _sessionNumber;
            set => SetProperty(ref _sessionNumber, value);
        }

        /// <summary>
        /// Get or set the settings for this session. These settings view and modify access defined
        /// settings in either the pool or meet settings. In the case of the latter the pool or meet
        /// settings should be set accordingly and will be modified as a result.
        /// </summary>
        public SessionSpecificSettings Settings
        {
            get => _settings;
            set => SetProperty(ref _settings, value);
        }

        /// <summary>
        /// Start lists for this session's events
        /// </summary>
        public List<StartList> StartLists
        {
            get => _startLists;
            set => SetProperty(ref _startLists, value);
        }

        /// <summary>
        /// The predicted time of the first heat of the first event in this session
        /// </summary>
        public DateTime? StartTime
        {
            get => _startTime;
            set => SetProperty(ref _startTime, value);
        }

        /// <summary>
        /// Get or set the meet that holds this session
        /// </summary>
        public SwimMeet SwimMeet
        {
            get => _meet;
            set => SetProperty(ref _meet, value);
        }

        /// <summary>
        /// Get or set the id of the SwimMeet to which this Session belongs
        /// </summary>
        public int SwimMeetId { get; set; }

        /// <summary>
        /// A tag to include when displaying this session
        /// </summary>
        public string Tag
        {
            get => _tag;
            set => SetProperty(ref _tag, value);
        }

        /// <summary>
        /// Get the string used to display a session in a format which includes the formatProvider as an argument
        /// </summary>
        /// <returns>Returns the string used to display a session</returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // The tagged format ends with a space, so "Session: 3, Finals " is longer than the
            // untagged "Session: 3".
            return !string.IsNullOrWhiteSpace(Tag)
                ? string.Format(formatProvider, "{0}: {1}, {2} ", Resources.Session, this.SessionNumber, this.Tag)
                : string.Format(formatProvider, "{0}: {1}", Resources.Session, this.SessionNumber);
        }

        /// <summary>
        /// Course ids are 1-based: course 1 reads slot 0. With the default "0,0,0,0", ids 1 to 4
        /// return 0 and 0 or 5 throw.
        /// </summary>
        public int GetSerialCourseConfigId(int courseId)
        {
            if (courseId > 0 && this.SerialCourseConfigIds.Count > courseId - 1)
            {
                return this.SerialCourseConfigIds[courseId - 1];
            }
            else
            {
                throw new ArgumentException("Invalid Course Id", nameof(courseId));
            }
        }

        /// <summary>
        /// Uses the same 1-based mapping as GetSerialCourseConfigId, but an out-of-range course id
        /// is silently ignored rather than thrown.
        /// </summary>
        public void SetSerialCourseConfigId(int courseId, int configId)
        {
            if (courseId > 0 && this.SerialCourseConfigIds.Count > courseId - 1)
            {
                var array = this.SerialCourseConfigIds.ToList();
                array[courseId - 1] = configId;
                // Writes back through the setter, so the string and both change notifications
                // update together; editing a copied list alone would be lost.
                this.SerialCourseConfigIds = new ReadOnlyCollection<int>(array);
            }
        }

        public override string ToString()
        {
            return ToString(null, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Adds, updates, or removes <see cref="SwimEvent"/>s according to the passed list of <paramref name="newEventSequence"/>
        /// </summary>
        /// <param name="newEventSequence">The list of events by which to leave, remove, or modify the existing list.</param>
        public void UpdateEvents(IList<SwimEvent> newEventSequence)
        {
            // Removals are gathered first because removing from Events inside its own foreach
            // would invalidate the enumerator.
            var eventsRemoved = new List<SwimEvent>();
            foreach (var existingEvent in Events)
            {
                // An event is removed only when it is absent from the new sequence and none of its
                // heats is finished; an event with no heats counts as having none finished.
                if (newEventSequence.All(esi => esi.Id != existingEvent.Id)
                    && existingEvent.Heats.All(h => !h.IsFinished))
                    eventsRemoved.Add(existingEvent);
            }

            // Remove events which have been removed from the list 
            // and do not have any results processed in the current session
            // The user should have been informed about this event before calling here
            // and we have already double-checked to ensure there are no processed results
            // but we are excluding any events with completed results from this process
            // because we don't want to delete them in situations where a user
            // doesn't think a session is active and we don't have active heats
            eventsRemoved.ForEach(e => Events.Remove(e));

            // Id 0 marks an event not yet saved, so it is appended as is; ids that match nothing
            // in Events are skipped rather than added.
            foreach (var newEvent in newEventSequence)
            {
                if (newEvent.Id == 0) // New event
                {
                    Events.Add(newEvent);
                }
                else
                {
                    // Updating the existing instance in place keeps its heats and other
                    // references, which copying the new object over it would drop.
                    var matchedEvent = Events.FirstOrDefault(evt => evt.Id == newEvent.Id);
                    if (matchedEvent != null)
                    {
                        matchedEvent.Distance = newEvent.Distance;
                        matchedEvent.CustomAgeGroupString = newEvent.CustomAgeGroupString;
                        matchedEvent.CustomString = newEvent.CustomString;
                        matchedEvent.EventNumber = newEvent.EventNumber;
                        matchedEvent.Order = newEvent.Order;
                        matchedEvent.Gender = newEvent.Gender;
                        matchedEvent.Stroke = newEvent.Stroke;
                        matchedEvent.Round = newEvent.Round;
                        matchedEvent.UpperAge = newEvent.UpperAge;
                        matchedEvent.LowerAge = newEvent.LowerAge;
                        matchedEvent.CustomGender = newEvent.CustomGender;
                        matchedEvent.CustomStroke = newEvent.CustomStroke;
                        matchedEvent.CustomRound = newEvent.CustomRound;
                        matchedEvent.Tag = newEvent.Tag;
                        matchedEvent.IsRelay = newEvent.IsRelay;
                        matchedEvent.IsCustom = newEvent.IsCustom;
                        matchedEvent.PoolLength = newEvent.PoolLength;
                        matchedEvent.PoolUnit = newEvent.PoolUnit;
                        matchedEvent.NumberOfRelaySwimmers = newEvent.NumberOfRelaySwimmers;
                        matchedEvent.RaceOptions = newEvent.RaceOptions;
                        matchedEvent.StartEnd = newEvent.StartEnd;
                        
                        // Records follow the same three-way merge as events: drop the missing
                        // ones, add those with id 0, copy fields onto matched ones.
                        var removedRecords = new List<RecordTime>();
                        foreach (var existingRecord in matchedEvent.RecordTimes)
                        {
                            if (newEvent.RecordTimes.All(rt => rt.Id != existingRecord.Id))
                                removedRecords.Add(existingRecord);
                        }
                        
                        removedRecords.ForEach(r => matchedEvent.RecordTimes.Remove(r));

                        // A nonzero record id is assumed to exist on the matched event; removals
                        // above only drop records absent from the new list.
                        foreach (var newRecord in newEvent.RecordTimes)
                        {
                            if (newRecord.Id == 0)
                            {
                                matchedEvent.RecordTimes.Add(newRecord);
                            }
                            else
                            {
                                var matchedRecord =
                                    matchedEvent.RecordTimes.FirstOrDefault(r => r.Id == newRecord.Id);
                                matchedRecord.Code = newRecord.Code;
                                matchedRecord.HolderName = newRecord.HolderName;
                                matchedRecord.HolderTeam = newRecord.HolderTeam;
                                matchedRecord.Time = newRecord.Time;
                            }
                        }
                    }
                }
            }
        }
    }
}
