/*
 * Models a swim meet as a change-notifying object that holds its dates, host, location, scoring
 * settings, record tags, sessions and teams. The points tables are stored as comma-separated
 * strings, and list-typed views parse and rebuild those strings while being kept out of
 * serialization. The meet formats itself as its title plus a date or date range. UpdateRecordTags
 * merges an edited tag list into the existing collection by Id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using LanviTia.CommonData.Attributes;
using JetBrains.Annotations;
using System.Linq;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.Common.Enums;
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;
using Resources = LanviTia.Gen7.Swimming.Common.Properties.Resources;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
	public class SwimMeet : ModelBase, IFormattable
	{
		private DateTime? _endDate;

		private GoverningBody _governingBody;

		private string _host;

		private int _howManyIndividualPlacesToScore;

		private int _howManyRelayPlacesToScore;

		private int _howManyToScorePerTeam;

		private string _individualPointsString;

		private bool _isArchived;

		private string _location;

		private ObservableCollection<RecordTag> _recordTags;

		private string _relayPointsString;

		private ObservableCollection<Session> _sessions;

		private DateTime? _startDate;

		private ObservableCollection<Team> _teams;

		private string _title;

		/// <summary>
		/// Strings start empty so the text and parsing members see no null; RecordTags is created
		/// here, while Sessions and Teams are created by their getters.
		/// </summary>
		public SwimMeet()
		{
			Host = string.Empty;
			Location = string.Empty;
			Title = string.Empty;
			RelayPointsString = string.Empty;
			IndividualPointsString = string.Empty;
			RecordTags = new ObservableCollection<RecordTag>();
		}

		[UsedImplicitly]
		public string DateRange => StartDate.HasValue && EndDate.HasValue && StartDate != EndDate
			? $"{StartDate:d} - {EndDate:d}"
			: !StartDate.HasValue ? string.Empty : $"{StartDate:d}";

		public DateTime? EndDate
		{
			get { return _endDate; }
			set { SetProperty(ref _endDate, value); }
		}

		public GoverningBody GoverningBody
		{
			get { return _governingBody; }
			set { SetProperty(ref _governingBody, value); }
		}

		public string Host
		{
			get { return _host; }
			set { SetProperty(ref _host, value); }
		}

		[UsedImplicitly]
		public string HostLocation
		{
			get
			{
				// Empty strings count as absent but whitespace does not: both present give "Host
				// (Location)", one gives that one alone.
				if (!string.IsNullOrEmpty(Host) && !string.IsNullOrEmpty(Location))
				{
					return string.Format("{0} ({1})", Host, Location);
				}
				if (!string.IsNullOrEmpty(Host))
				{
					return Host;
				}
				if (!string.IsNullOrEmpty(Location))
				{
					return Location;
				}
				return string.Empty;
			}
		}

		public int HowManyIndividualPlacesToScore
		{
			get { return _howManyIndividualPlacesToScore; }
			set { SetProperty(ref _howManyIndividualPlacesToScore, value); }
		}

		public int HowManyRelayPlacesToScore
		{
			get { return _howManyRelayPlacesToScore; }
			set { SetProperty(ref _howManyRelayPlacesToScore, value); }
		}

		public int HowManyToScorePerTeam
		{
			get { return _howManyToScorePerTeam; }
			set { SetProperty(ref _howManyToScorePerTeam, value); }
		}

		[EntityExclusion]
		[IgnoreDataMember]
		[JsonIgnore]
		public IList<int?> IndividualPoints
		{
			get
			{
				// Each comma-separated entry becomes a number and a blank entry becomes null, so
				// "10,8,,5" gives 10, 8, null, 5; int.Parse throws on an entry that is not an
				// integer. The list is a new copy on each read, so edits to it only take effect
				// when it is assigned back.
				if (!string.IsNullOrEmpty(IndividualPointsString))
				{
					return IndividualPointsString.Split(',').Select(x => string.IsNullOrWhiteSpace(x) ? (int?)null : int.Parse(x)).ToList();
				}

				return new List<int?>();
			}

			set
			{
				// string.Join writes null entries as empty text, so 10, null, 5 is stored as
				// "10,,5" and reads back the same; the value must not be null.
				IndividualPointsString = string.Join(",", value);
			}
		}

		public string IndividualPointsString
		{
			get { return _individualPointsString; }
			set { SetProperty(ref _individualPointsString, value); }
		}

		public bool IsArchived
		{
			get { return _isArchived; }
			set { SetProperty(ref _isArchived, value); }
		}

		public string Location

		{
			get { return _location; }
			set { SetProperty(ref _location, value); }
		}

		public ObservableCollection<RecordTag> RecordTags
		{
			get { return _recordTags; }
			set { SetProperty(ref _recordTags, value); }
		}

		[IgnoreDataMember]
		[EntityExclusion]
		[JsonIgnore]
		public IList<int?> RelayPoints
		{
			get
			{
				if (!string.IsNullOrEmpty(RelayPointsString))
				{
					// Parses and rebuilds the same way as IndividualPoints.
					return RelayPointsString.Split(',').Select(x => string.IsNullOrWhiteSpace(x) ? (int?)null : int.Parse(x)).ToList();
				}

				return new List<int?>();
			}

			set
			{
				RelayPointsString = string.Join(",", value);
			}
		}

		public string RelayPointsString
		{
			get { return _relayPointsString; }
			set { SetProperty(ref _relayPointsString, value); }
		}

		public ObservableCollection<Session> Sessions
		{
			get { return _sessions ?? (_sessions = new ObservableCollection<Session>()); }
			set { SetProperty(ref _sessions, value); }
		}

		public DateTime? StartDate
		{
			get { return _startDate; }
			set { SetProperty(ref _startDate, value); }
		}

		public ObservableCollection<Team> Teams
		{
			get { return _teams ?? (_teams = new ObservableCollection<Team>()); }
			set { SetProperty(ref _teams, value); }
		}

		public string Title
		{
			get { return _title; }
			set { SetProperty(ref _title, value); }
		}

		[EntityExclusion]
		[JsonIgnore]
		public string ToStringArchived
		{
			get
			{
				var archivedString = IsArchived ? $"[{Resources.Archived}]" : String.Empty;

				// Interpolating this goes through the IFormattable overload with no provider, so
				// dates follow the current culture; Trim removes the space left when the meet is
				// not archived.
				return $"{this} {archivedString}".Trim();
			}
		}

		public string ToString(string format, IFormatProvider formatProvider)
		{
			// The format argument is ignored; only the provider affects how the dates are written.
			if (StartDate.HasValue && EndDate.HasValue && StartDate != EndDate)
			{
				return String.Format(formatProvider, "{0} ({1:d} - {2:d})", Title, StartDate, EndDate);
			}

			if (StartDate.HasValue)
			{
				return String.Format(formatProvider, "{0} ({1:d})", Title, StartDate);
			}

			return Title;
		}

		public override string ToString()
		{
			return ToString(null, CultureInfo.CurrentUICulture);
		}

		public void UpdateRecordTags(List<RecordTag> recordTags)
		{
			var tagsToNotDelete = new List<RecordTag>();


			// Collects the existing tags whose Id is absent from recordTags; they are removed
			// after the loop because the collection cannot change while it is being enumerated. An
			// existing tag with Id 0 survives only if recordTags also has an Id 0 entry.
			foreach (RecordTag existingTag in RecordTags)
			{
				if (recordTags.All(esi => esi.Id != existingTag.Id))
				{
					tagsToNotDelete.Add(existingTag);
				}
			}


			tagsToNotDelete.ForEach(e => RecordTags.Remove(e));

			foreach (RecordTag newTag in recordTags)
			{
				// Id 0 marks a tag not yet stored, so it is added; a known Id updates the matching
				// tag in place, and an Id that matches nothing is ignored.
				if (newTag.Id == 0)
				{
					RecordTags.Add(newTag);
				}
				else
				{
					RecordTag currentTag = RecordTags.FirstOrDefault(evt => evt.Id == newTag.Id);
					if (currentTag != null)
					{
						currentTag.Code = newTag.Code;
						currentTag.IsTimeStandard = newTag.IsTimeStandard;
						currentTag.UsedForScoreboard = newTag.UsedForScoreboard;
					}
				}
			}
		}
	}
}
