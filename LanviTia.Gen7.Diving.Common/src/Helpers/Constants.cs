/*
 * Holds application-wide names, limits and the version, plus file locations derived from
 * BaseDirectory. The path properties are recomputed on each read, so BaseDirectory has to be set
 * before DatabasePath or either data-directory property is read; while it is null, Path.Combine
 * throws.
 */
using LanviTia.Gen7.Diving.Common.SemVer;
using System;
using System.IO;
using System.Reflection;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    public static class ApplicationConstants
    {
        private static string _logDirectory;

        // ReSharper disable once InconsistentNaming
        public const string DivingDbName = "DivingEfCore2.db";

        public const string BackupDivingDbName = "DivingEfCore2.db";

        public const string OldDivingDbName = "Diving.db";
        public const string ProductNameForUpdates = "Gen7Diving";
        public const string UnattachedTeamName = "Unattached";
        public const string UnattachedTeamAbbrev = "UNAT";
        public const int MaxScoreboardModule = 31;

        // ReSharper disable once InconsistentNaming
        public static readonly Guid UniqueGuid = new Guid("{D19BB36F-438B-4E25-894D-B9F82DCE27B5}");
        public static readonly SemanticVersion Version = new SemanticVersion(typeof(ApplicationConstants).GetTypeInfo().Assembly.GetName().Version.ToString(3));

        /// <summary>
        /// Evaluated on every read, so later changes to BaseDirectory are reflected here.
        /// </summary>
        public static string ProgramDataDirectory => Path.Combine(BaseDirectory, "LanviTia", "Gen7.Diving");
        public static string OldProgramDataDirectory => Path.Combine(BaseDirectory, "LanviTia", "Gen7.Diving");

        [Obsolete("Set this in the app configuration instead")]
        public static string BaseDirectory { private get; set; }

        /// <summary>
        /// Builds the file path from the data directory and BackupDivingDbName.
        /// </summary>
        public static string DatabasePath => Path.Combine(ProgramDataDirectory, BackupDivingDbName);

        public static string OldDatabasePath => Path.Combine(OldProgramDataDirectory, OldDivingDbName);

        public static string TimeOfDayFormatForScoreboard { get; set; }

        [Obsolete("Set this in the app configuration instead")]
        public static string LogDirectory
        {
            get { return _logDirectory; }
            set
            {
                // Only the first non-blank value is stored, and later assignments are then
                // ignored.
                if (string.IsNullOrWhiteSpace(_logDirectory))
                {
                    _logDirectory = value;
                }
            }
        }
    }
}
