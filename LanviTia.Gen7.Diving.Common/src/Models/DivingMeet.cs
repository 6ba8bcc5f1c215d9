/*
 * Holds one meet's title, host, location, dates, archive flag, teams and events, plus display
 * strings built from them. The events sit in a single lazily created collection reached under two
 * names: Events, and EventsDb, whose setter swaps in a new NotifyingObservableCollection and
 * raises change for both names. Teams is also created on first read. Clone carries only the plain
 * fields, so an edited copy starts with empty teams and events.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using LanviTia.CommonData.Attributes;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common.BaseClasses;

namespace LanviTia.Gen7.Diving.Common.Models
{
    public class DivingMeet : ModelBase
    {
        private DateTime? _endDate;
        /// <summary>
        /// Backs both Events and EventsDb; a read through either one creates it when it is null.
        /// </summary>
        private NotifyingObservableCollection<DivingEvent> _events;
        private string _host;
        private bool _isArchived;
        private string _location;
        private DateTime _startDate;
        private ObservableCollection<Team> _teams;
        private string _title;

        /// <summary>
        /// When this is null, or falls on the same calendar day as StartDate, DateString shows the
        /// start alone. Times are ignored, so a meet running from 10:00 to 18:00 on one day gives a
        /// single date.
        /// </summary>
        public DateTime? EndDate
        {
            get => _endDate;
            set => SetProperty(ref _endDate, value);
        }

        public string Host
        {
            get => _host;
            set => SetProperty(ref _host, value);
        }

        public bool IsArchived
        {
            get => _isArchived;
            set => SetProperty(ref _isArchived, value);
        }

        public string Location
        {
            get => _location;
            set => SetProperty(ref _location, value);
        }

        public DateTime StartDate
        {
            get => _startDate;
            set => SetProperty(ref _startDate, value);
        }

        [Required]
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public ObservableCollection<Team> Teams
        {
            // Readers never get null: assigning null is allowed, and the next read stores a fresh
            // empty collection.
            get => _teams ??= new ObservableCollection<Team>();
            set => SetProperty(ref _teams, value);
        }

        /// <summary>The stored events; the same collection as Events.</summary>
        public ObservableCollection<DivingEvent> EventsDb
        {
            get => Events;
            set
            {
                // A null value gives an empty collection, and the getter then returns this new
                // object, not the one that was assigned.
                _events = new NotifyingObservableCollection<DivingEvent>(value ?? Enumerable.Empty<DivingEvent>());
                RaisePropertyChanged(nameof(EventsDb));
                RaisePropertyChanged(nameof(Events));
            }
        }

        [EntityExclusion]
        public NotifyingObservableCollection<DivingEvent> Events => _events ??= new NotifyingObservableCollection<DivingEvent>();

        /// <summary>"start" or "start - end" in the short date format.</summary>
        public string DateString => EndDate == null || EndDate.Value.Date == StartDate.Date
            ? StartDate.ToString("d", CultureInfo.CurrentCulture)
            : $"{StartDate.ToString("d", CultureInfo.CurrentCulture)} - {EndDate.Value.ToString("d", CultureInfo.CurrentCulture)}";

        /// <summary>A copy of the meet's own fields (not its events or teams), for editing.</summary>
        public object Clone() => new DivingMeet
        {
            Id = Id,
            Title = Title,
            Host = Host,
            Location = Location,
            StartDate = StartDate,
            EndDate = EndDate,
            IsArchived = IsArchived
        };

        /// <summary>Host and location as one line ("Host, Location"), leaving out an empty one.</summary>
        [EntityExclusion]
        public string HostLocation => string.Join(", ", new[] { Host, Location }.Where(s => !string.IsNullOrWhiteSpace(s)));

        /// <summary>
        /// Returns Title as is, so a meet without a title gives null.
        /// </summary>
        public override string ToString() => Title;
    }
}
