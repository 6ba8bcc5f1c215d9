/*
 * Models a team in a meet as a change-notifying object with its names, its athletes in a
 * collection created on first read, and a link back to the owning SwimMeet. AbbrevOrName gives the
 * short label for display.
 */
using LanviTia.CommonData.Attributes;
using System.Collections.ObjectModel;
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using JetBrains.Annotations;

namespace LanviTia.Gen7.Swimming.Common.DatabaseModels
{
	public class Team : ModelBase
	{
		private string _abbreviation;

		private ObservableCollection<Athlete> _athletes;

		private string _fullName;

		private string _shortName;

		private SwimMeet _swimMeet;

		public string Abbreviation
		{
			get { return _abbreviation; }
			set { SetProperty(ref _abbreviation, value); }
		}

		[EntityExclusion]
		[UsedImplicitly]
		public string AbbrevOrName
		{
			get
			{
				// A null, empty or whitespace abbreviation falls back to FullName, which may
				// itself be null.
				if (!string.IsNullOrWhiteSpace(Abbreviation))
				{
					return Abbreviation;
				}

				return FullName;
			}
		}

		public ObservableCollection<Athlete> Athletes
		{
			get { return _athletes ?? (_athletes = new ObservableCollection<Athlete>()); }
			set { SetProperty(ref _athletes, value); }
		}

		public string FullName
		{
			get { return _fullName; }
			set { SetProperty(ref _fullName, value); }
		}

		public string ShortName
		{
			get { return _shortName; }
			set { SetProperty(ref _shortName, value); }
		}

		public SwimMeet SwimMeet
		{
			get { return _swimMeet; }
			set { SetProperty(ref _swimMeet, value); }
		}

		[UsedImplicitly]
		public int SwimMeetId { get; set; }
	}
}
