using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Diving.Common.BaseClasses;

namespace LanviTia.Gen7.Diving.Common.Settings
{
    /// <summary>
    /// Maps a scoreboard channel to the display module that shows it. The key to the settings row
    /// keeps its historical name, SwimmingSettingsId.
    /// </summary>
    public class ScoreboardMapping : ModelBase
    {
        private int _channelNumber;
        private bool _isDynamicModule;
        private int? _mappedModule;
        private bool _justChanged;

        public int ChannelNumber
        {
            get => _channelNumber;
            set => SetProperty(ref _channelNumber, value);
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

        public int SwimmingSettingsId { get; set; }

        /// <summary>What the channel shows; not stored.</summary>
        [EntityExclusion]
        public string Description { get; set; }

        /// <summary>The channel's module cannot be changed (from the defaults); not stored.</summary>
        [EntityExclusion]
        public bool RemapDisabled { get; set; }

        /// <summary>The module before the last edit, while mappings are edited; not stored.</summary>
        [EntityExclusion]
        public int? LastMapping { get; set; }

        /// <summary>The module was changed by a swap with another channel; not stored.</summary>
        [EntityExclusion]
        public bool JustChanged
        {
            get => _justChanged;
            set => SetProperty(ref _justChanged, value);
        }

        /// <summary>A copy with the same channel, module and description.</summary>
        public ScoreboardMapping Clone() => new ScoreboardMapping
        {
            Id = Id,
            ChannelNumber = ChannelNumber,
            IsDynamicModule = IsDynamicModule,
            MappedModule = MappedModule,
            SwimmingSettingsId = SwimmingSettingsId,
            Description = Description
        };
    }
}
