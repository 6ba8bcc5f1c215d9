using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.Settings
{
    /// <summary>
    /// The columns shared by the global and the per-session scoreboard channel mappings, which are
    /// stored in two separate tables. MappedModule null means no module shows on the channel.
    /// </summary>
    public abstract class ScoreboardMappingBase : ModelBase
    {
        private int _channelNumber;
        private string _description;
        private bool _isDynamicModule;
        private int? _mappedModule;
        private bool _remapDisabled;

        public int ChannelNumber
        {
            get => _channelNumber;
            set => SetProperty(ref _channelNumber, value);
        }

        /// <summary>
        /// Display text only; it comes from ScoreboardDefaults and gets no column.
        /// </summary>
        [EntityExclusion]
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public bool IsDynamicModule
        {
            get => _isDynamicModule;
            set => SetProperty(ref _isDynamicModule, value);
        }

        public int? MappedModule
        {
            get => _mappedModule;
            set => SetProperty(ref _mappedModule, value);
        }

        /// <summary>
        /// Set on channels whose module may not be changed; it comes from ScoreboardDefaults and
        /// gets no column.
        /// </summary>
        [EntityExclusion]
        public bool RemapDisabled
        {
            get => _remapDisabled;
            set => SetProperty(ref _remapDisabled, value);
        }
    }
}
