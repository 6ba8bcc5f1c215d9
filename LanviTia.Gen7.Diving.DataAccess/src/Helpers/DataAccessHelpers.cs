/*
 * Holds process-wide static state for the data layer (hub serial and version, current meet and
 * event, backup path, lowest JT version and scoreboard outputs) and loads the diving settings
 * record through a repository resolved from the container.
 */
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Settings;
using MoreLinq;
using Prism.Ioc;
using System;
using System.Collections.ObjectModel;

namespace LanviTia.Gen7.Diving.DataAccess.Helpers
{
	public static class DataAccessHelpers
	{
		private static ObservableCollection<IScoreboardOutput> _scoreboards;

		//Connection Info for the MM Integration, item1 = IP Address, item2 = Port
		public static Tuple<String, String> MMConnectionInfo;

		public static String BackupLocation { get; private set; }
		public static String ConnectedHubSerialNumber { get; private set; }
		public static Version ConnectedHubVersion { get; private set; }
		public static int? CurrentEventId { get; set; }
		public static int? CurrentMeetId { get; set; }
		public static Version LowestJtVersion { get; private set; }

		public static ObservableCollection<IScoreboardOutput> Scoreboards
		{
			// Creates the collection on first read, so callers get an instance rather than null
			// and later reads share the same one.
			get { return _scoreboards ?? (_scoreboards = new ObservableCollection<IScoreboardOutput>()); }
		}

		public static DivingSettings GetDivingSettings(this IContainerProvider containerProvider)
		{
			using(var repository = containerProvider.Resolve<IGenericRepository<DivingContext>>())
			{
				// Fetches the settings row with Id 1 and includes its ScoreboardMappings; the
				// repository is disposed when the using block exits.
				return repository.GetSingle<DivingSettings>(ss => ss.Id == 1, new[] { "ScoreboardMappings" });
			}
		}

		public static void SetBackupLocation(String location)
		{
			BackupLocation = location;
		}
		
		public static void SetHubSerialNumber(String serial)
		{
			ConnectedHubSerialNumber = serial;
		}

		public static void SetHubVersion(Version version)
		{
			ConnectedHubVersion = version;
		}

		public static void SetLowestJtVersion(Version version)
		{
			// Keeps the smallest version reported so far, e.g. 2.1 then 1.9 stores 1.9, and a
			// later 2.0 leaves 1.9.
			if(LowestJtVersion == null || version < LowestJtVersion)
			{
				LowestJtVersion = version;
			}
		}
	} //Class
} //Namespace
