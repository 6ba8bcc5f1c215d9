/*
 * Holds the program settings, each in a private backing field behind a property whose setter
 * passes the field by reference to ModelBase.SetProperty; SettingsVersion is the only plain
 * auto-property. Name display is configured per output (leaderboard, report, scoreboard, screen)
 * and per event kind (individual, synchro), with a casing and a format each, giving sixteen
 * independent properties. No setter here checks a value, and no call order is needed.
 * ScoreboardMappings is the only property built on first read.
 */
using System;
using System.Collections.ObjectModel;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.ReportingData;

namespace LanviTia.Gen7.Diving.Common.Settings
{
    /// <summary>
    /// The program's settings, kept as one database row (Id 1) with its scoreboard mappings.
    /// </summary>
    public class DivingSettings : ModelBase
    {
        /// <summary>
        /// Until set, the bool fields read false, the int fields 0, and the strings and
        /// LeaderboardCount null. The NameCasing, NameFormat and PaperSizes fields hold the enum
        /// value 0, which need not be a named member.
        /// </summary>
        private string _accentName;
        private bool _autoSendStartlist;
        private string _backupLocation;
        private int _currentSystemIdNumber;
        private bool _enableAnimations;
        private bool _enableAsstReferee;
        private bool _enableAutomaticBackup;
        private bool _enableJudgesHardware;
        private bool _enableMultiSystem;
        private bool _enableReferee;
        private bool _inHoldMode;
        private int? _leaderboardCount;
        private NameCasing _leaderboardNameCasingIndiv;
        private NameCasing _leaderboardNameCasingSynchro;
        private NameFormat _leaderboardNameFormatIndiv;
        private NameFormat _leaderboardNameFormatSynchro;
        private int _leaderboardScrollTime;
        private int _overtakeBPlace;
        private int _overtakeCPlace;
        private PaperSizes _paperSize;
        private bool _preEfCoreDataMigrated;
        private bool _printSponsorMessage;
        private NameCasing _reportNameCasingIndiv;
        private NameCasing _reportNameCasingSynchro;
        private NameFormat _reportNameFormatIndiv;
        private NameFormat _reportNameFormatSynchro;
        private int _scoreboardIntensity;
        private NameCasing _scoreboardNameCasingIndiv;
        private NameCasing _scoreboardNameCasingSynchro;
        private NameFormat _scoreboardNameFormatIndiv;
        private NameFormat _scoreboardNameFormatSynchro;
        private NameCasing _screenNameCasingIndiv;
        private NameCasing _screenNameCasingSynchro;
        private NameFormat _screenNameFormatIndiv;
        private NameFormat _screenNameFormatSynchro;
        private bool _scrollLeaderboard;
        private string _selectedPrinter;
        private bool _showDiveDdOnTerminals;
        private bool _showDiverAffiliationOnTerminals;
        private bool _showDiverNameOnTerminals;
        private bool _showJudgesAwardsOnTerminals;
        private int _systemCount;
        private string _themeName;
        private bool _useHighSchoolDDsByDefault;
        /// <summary>
        /// Left null by the constructor; the ScoreboardMappings getter creates it on demand.
        /// </summary>
        private ObservableCollection<ScoreboardMapping> _scoreboardMappings;

        /// <summary>
        /// Every property below has this shape: the getter returns the field, and the setter passes
        /// the field by ref so that SetProperty can assign it.
        /// </summary>
        public string AccentName
        {
            get => _accentName;
            set => SetProperty(ref _accentName, value);
        }

        public bool AutoSendStartlist
        {
            get => _autoSendStartlist;
            set => SetProperty(ref _autoSendStartlist, value);
        }

        public string BackupLocation
        {
            get => _backupLocation;
            set => SetProperty(ref _backupLocation, value);
        }

        /// <summary>
        /// Set independently of SystemCount, and any int passes, 0 and negatives included. Nothing
        /// in this class keeps the two consistent.
        /// </summary>
        public int CurrentSystemIdNumber
        {
            get => _currentSystemIdNumber;
            set => SetProperty(ref _currentSystemIdNumber, value);
        }

        public bool EnableAnimations
        {
            get => _enableAnimations;
            set => SetProperty(ref _enableAnimations, value);
        }

        public bool EnableAsstReferee
        {
            get => _enableAsstReferee;
            set => SetProperty(ref _enableAsstReferee, value);
        }

        public bool EnableAutomaticBackup
        {
            get => _enableAutomaticBackup;
            set => SetProperty(ref _enableAutomaticBackup, value);
        }

        public bool EnableJudgesHardware
        {
            get => _enableJudgesHardware;
            set => SetProperty(ref _enableJudgesHardware, value);
        }

        public bool EnableMultiSystem
        {
            get => _enableMultiSystem;
            set => SetProperty(ref _enableMultiSystem, value);
        }

        public bool EnableReferee
        {
            get => _enableReferee;
            set => SetProperty(ref _enableReferee, value);
        }

        public bool InHoldMode
        {
            get => _inHoldMode;
            set => SetProperty(ref _inHoldMode, value);
        }

        /// <summary>
        /// Null and 0 are different values here, so code that reads it must handle both.
        /// </summary>
        public int? LeaderboardCount
        {
            get => _leaderboardCount;
            set => SetProperty(ref _leaderboardCount, value);
        }

        /// <summary>
        /// The Indiv and Synchro variants are separate fields. Changing the individual casing
        /// leaves the synchro casing, and the other three outputs, as they were.
        /// </summary>
        public NameCasing LeaderboardNameCasingIndiv
        {
            get => _leaderboardNameCasingIndiv;
            set => SetProperty(ref _leaderboardNameCasingIndiv, value);
        }

        public NameCasing LeaderboardNameCasingSynchro
        {
            get => _leaderboardNameCasingSynchro;
            set => SetProperty(ref _leaderboardNameCasingSynchro, value);
        }

        public NameFormat LeaderboardNameFormatIndiv
        {
            get => _leaderboardNameFormatIndiv;
            set => SetProperty(ref _leaderboardNameFormatIndiv, value);
        }

        public NameFormat LeaderboardNameFormatSynchro
        {
            get => _leaderboardNameFormatSynchro;
            set => SetProperty(ref _leaderboardNameFormatSynchro, value);
        }

        /// <summary>
        /// A plain int with no unit or range stated in this class; any value, 0 included, is stored
        /// as given.
        /// </summary>
        public int LeaderboardScrollTime
        {
            get => _leaderboardScrollTime;
            set => SetProperty(ref _leaderboardScrollTime, value);
        }

        /// <summary>
        /// OvertakeBPlace and OvertakeCPlace are set separately, and nothing here orders one
        /// relative to the other.
        /// </summary>
        public int OvertakeBPlace
        {
            get => _overtakeBPlace;
            set => SetProperty(ref _overtakeBPlace, value);
        }

        public int OvertakeCPlace
        {
            get => _overtakeCPlace;
            set => SetProperty(ref _overtakeCPlace, value);
        }

        /// <summary>
        /// PaperSizes comes from LanviTia.ReportingData; a new instance holds its value 0 until
        /// set.
        /// </summary>
        public PaperSizes PaperSize
        {
            get => _paperSize;
            set => SetProperty(ref _paperSize, value);
        }

        public bool PreEfCoreDataMigrated
        {
            get => _preEfCoreDataMigrated;
            set => SetProperty(ref _preEfCoreDataMigrated, value);
        }

        public bool PrintSponsorMessage
        {
            get => _printSponsorMessage;
            set => SetProperty(ref _printSponsorMessage, value);
        }

        /// <summary>
        /// Report name settings, again one casing and one format per event kind, kept apart from
        /// the leaderboard, scoreboard and screen settings.
        /// </summary>
        public NameCasing ReportNameCasingIndiv
        {
            get => _reportNameCasingIndiv;
            set => SetProperty(ref _reportNameCasingIndiv, value);
        }

        public NameCasing ReportNameCasingSynchro
        {
            get => _reportNameCasingSynchro;
            set => SetProperty(ref _reportNameCasingSynchro, value);
        }

        public NameFormat ReportNameFormatIndiv
        {
            get => _reportNameFormatIndiv;
            set => SetProperty(ref _reportNameFormatIndiv, value);
        }

        public NameFormat ReportNameFormatSynchro
        {
            get => _reportNameFormatSynchro;
            set => SetProperty(ref _reportNameFormatSynchro, value);
        }

        public int ScoreboardIntensity
        {
            get => _scoreboardIntensity;
            set => SetProperty(ref _scoreboardIntensity, value);
        }

        /// <summary>
        /// Scoreboard name settings, with their own casing and format per event kind.
        /// </summary>
        public NameCasing ScoreboardNameCasingIndiv
        {
            get => _scoreboardNameCasingIndiv;
            set => SetProperty(ref _scoreboardNameCasingIndiv, value);
        }

        public NameCasing ScoreboardNameCasingSynchro
        {
            get => _scoreboardNameCasingSynchro;
            set => SetProperty(ref _scoreboardNameCasingSynchro, value);
        }

        public NameFormat ScoreboardNameFormatIndiv
        {
            get => _scoreboardNameFormatIndiv;
            set => SetProperty(ref _scoreboardNameFormatIndiv, value);
        }

        public NameFormat ScoreboardNameFormatSynchro
        {
            get => _scoreboardNameFormatSynchro;
            set => SetProperty(ref _scoreboardNameFormatSynchro, value);
        }

        /// <summary>
        /// Screen name settings, the fourth output, likewise split into individual and synchro.
        /// </summary>
        public NameCasing ScreenNameCasingIndiv
        {
            get => _screenNameCasingIndiv;
            set => SetProperty(ref _screenNameCasingIndiv, value);
        }

        public NameCasing ScreenNameCasingSynchro
        {
            get => _screenNameCasingSynchro;
            set => SetProperty(ref _screenNameCasingSynchro, value);
        }

        public NameFormat ScreenNameFormatIndiv
        {
            get => _screenNameFormatIndiv;
            set => SetProperty(ref _screenNameFormatIndiv, value);
        }

        public NameFormat ScreenNameFormatSynchro
        {
            get => _screenNameFormatSynchro;
            set => SetProperty(ref _screenNameFormatSynchro, value);
        }

        public bool ScrollLeaderboard
        {
            get => _scrollLeaderboard;
            set => SetProperty(ref _scrollLeaderboard, value);
        }

        /// <summary>
        /// Null until set. The class keeps whatever text it is given, the empty string included.
        /// </summary>
        public string SelectedPrinter
        {
            get => _selectedPrinter;
            set => SetProperty(ref _selectedPrinter, value);
        }

        public bool ShowDiveDdOnTerminals
        {
            get => _showDiveDdOnTerminals;
            set => SetProperty(ref _showDiveDdOnTerminals, value);
        }

        public bool ShowDiverAffiliationOnTerminals
        {
            get => _showDiverAffiliationOnTerminals;
            set => SetProperty(ref _showDiverAffiliationOnTerminals, value);
        }

        public bool ShowDiverNameOnTerminals
        {
            get => _showDiverNameOnTerminals;
            set => SetProperty(ref _showDiverNameOnTerminals, value);
        }

        public bool ShowJudgesAwardsOnTerminals
        {
            get => _showJudgesAwardsOnTerminals;
            set => SetProperty(ref _showJudgesAwardsOnTerminals, value);
        }

        /// <summary>
        /// A new instance holds 0 here until set.
        /// </summary>
        public int SystemCount
        {
            get => _systemCount;
            set => SetProperty(ref _systemCount, value);
        }

        public string ThemeName
        {
            get => _themeName;
            set => SetProperty(ref _themeName, value);
        }

        public bool UseHighSchoolDDsByDefault
        {
            get => _useHighSchoolDDsByDefault;
            set => SetProperty(ref _useHighSchoolDDsByDefault, value);
        }

        /// <summary>
        /// The getter never returns null: on reading a null field, it first stores a new empty
        /// collection in that field.
        /// </summary>
        public ObservableCollection<ScoreboardMapping> ScoreboardMappings
        {
            // The ??= assigns the field directly rather than through SetProperty. Items a caller
            // adds go into the same instance that later reads return.
            get => _scoreboardMappings ??= new ObservableCollection<ScoreboardMapping>();
            // Assigning null is accepted, and the next read replaces it with a new empty
            // collection. After a new collection is set, items added to the old one no longer
            // show.
            set => SetProperty(ref _scoreboardMappings, value);
        }

        /// <summary>
        /// Version of the program that last wrote the settings; not stored.
        /// </summary>
        public Version SettingsVersion { get; set; }
    }
}
