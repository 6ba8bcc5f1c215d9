/*
 * Edits the channel-to-module mapping table for the scoreboard and keeps module assignments unique
 * by swapping. Any change to a mapping's MappedModule flows through the collection's ItemChanged
 * event into MappingsOnItemChanged. That handler moves the displaced channel onto the old module
 * and, when showing definitions is on, resends the whole mapping to the scoreboard named
 * JudgesInterfaceHub. Toggling ShowDefsOnScoreboard sends either the current mappings or null to
 * that scoreboard, and closing the dialog either way turns it off. RestoreDefaults mutes the
 * per-change send during its bulk update and sends once at the end.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prism.Ioc;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.FakeData;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data.Commands;

namespace LanviTia.Gen7.Diving.ViewModels
{
    public class ScoreboardMappingsViewModel : ConfirmationViewModelBase
    {
        public ScoreboardMappingsViewModel(IContainerProvider containerProvider)
        {
            _containerProvider = containerProvider;

            Title = Resources.ScoreboardDefinitions;
            Mappings = new NotifyingObservableCollection<ScoreboardMapping>();
            Mappings.ItemChanged += MappingsOnItemChanged;
            PreSwapMappings = new List<ScoreboardMapping>();

            AvailableModules = new List<int?>();

            // Fills modules 1 through 30; after 15 and 26 are removed the list holds 28 values.
            for (var i = 1; i < 31; i++)
            {
                AvailableModules.Add(i);
            }

            AvailableModules.Remove(15);
            AvailableModules.Remove(26);

            // Listens to its own property changes so that toggling ShowDefsOnScoreboard pushes to
            // the scoreboard.
            PropertyChanged += OnPropertyChanged;
        }

        public List<int?> AvailableModules
        {
            get => _availableModules;
            set => SetProperty(ref _availableModules, value);
        }

        public NotifyingObservableCollection<ScoreboardMapping> Mappings
        {
            get => _mappings;
            set => SetProperty(ref _mappings, value);
        }

        public List<ScoreboardMapping> PreSwapMappings { get; set; }
        public DebouncedDelegateCommand RestoreDefaultsCommand => _restoreDefaultsCommand ?? (_restoreDefaultsCommand = new DebouncedDelegateCommand(RestoreDefaults));

        public bool ShowDefsOnScoreboard
        {
            get => _showDefsOnScoreboard;
            set => SetProperty(ref _showDefsOnScoreboard, value);
        }

        public bool SwapTrackingEnabled
        {
            get => _swapTrackingEnabled;
            set => SetProperty(ref _swapTrackingEnabled, value);
        }

        protected override void Cancel()
        {
            // If the flag was on, clearing it before closing makes OnPropertyChanged send null
            // mappings to the scoreboard.
            ShowDefsOnScoreboard = false;
            base.Cancel();
        }

        protected override void Ok(object obj)
        {
            ShowDefsOnScoreboard = false;
            base.Ok(obj);
        }

        private void MappingsOnItemChanged(object sender, ItemChangedEventArgs args)
        {
            if (args.PropertyName == nameof(ScoreboardMapping.MappedModule))
            {
                // Tracking starts false, so the first MappedModule change after construction skips
                // both the swap and the LastMapping refresh and only enables tracking at the end.
                if (SwapTrackingEnabled)
                {
                    // Cleared first because assigning otherMapping.MappedModule below raises
                    // ItemChanged again; that nested call then skips this block instead of
                    // swapping back.
                    SwapTrackingEnabled = false;

                    foreach (var map in Mappings)
                    {
                        map.JustChanged = false;
                    }

                    // Example: channel 1 is on module 3 (LastMapping 3) and channel 2 is on module
                    // 5. Setting channel 1 to 5 finds channel 2, moves it to 3 and marks it
                    // JustChanged. A value of -1 or null skips the swap.
                    var mappingThatJustChanged = Mappings[args.Index];
                    if (mappingThatJustChanged.MappedModule != -1)
                    {
                        var newModule = mappingThatJustChanged.MappedModule;
                        if (newModule != null)
                        {
                            var oldModule = mappingThatJustChanged.LastMapping;
                            var otherMapping =
                                Mappings.FirstOrDefault(m => (m.ChannelNumber != mappingThatJustChanged.ChannelNumber) && (m.MappedModule == newModule));

                            if (otherMapping != null)
                            {
                                otherMapping.MappedModule = oldModule;
                                otherMapping.JustChanged = true;
                            }
                        }
                    }

                    // Records the current modules as the baseline for the next swap; in the
                    // example, channel 1 gets LastMapping 5 and channel 2 gets LastMapping 3.
                    foreach (var map in Mappings)
                    {
                        map.LastMapping = map.MappedModule;
                    }
                }

                SwapTrackingEnabled = true;

                // _autoSendToBoardOnChange is false only inside RestoreDefaults, which sends once
                // itself after its loop.
                if (ShowDefsOnScoreboard && _autoSendToBoardOnChange)
                {
                    (DataAccessHelpers.Scoreboards.FirstOrDefault(d => d.Name == Resources.JudgesInterfaceHub) as ScoreboardOutput)
                        ?.ShowMappings(Mappings.GetMappingDictionary(), _containerProvider.GetDivingSettings());
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(ShowDefsOnScoreboard))
            {
                var scoreboard = DataAccessHelpers.Scoreboards.FirstOrDefault(d => d.Name == Resources.JudgesInterfaceHub);
                if (ShowDefsOnScoreboard)
                {
                    (scoreboard as ScoreboardOutput)?.ShowMappings(Mappings.GetMappingDictionary(), _containerProvider.GetDivingSettings());
                }
                else
                {
                    (scoreboard as ScoreboardOutput)?.ShowMappings(null, _containerProvider.GetDivingSettings());
                }
            }
        }

        private void RestoreDefaults()
        {
            // Suppresses the per-item sends that each assignment below would trigger through
            // MappingsOnItemChanged.
            _autoSendToBoardOnChange = false;
            var defaults = ScoreboardDefaults.DefaultMappings;

            foreach (var mapping in Mappings)
            {
                // A channel with no entry in the defaults gets null, and swap tracking still runs
                // on each assignment.
                mapping.MappedModule = defaults
                    .FirstOrDefault(m =>
                        m.ChannelNumber == mapping.ChannelNumber)?.MappedModule;
            }

            _autoSendToBoardOnChange = true;

            if (ShowDefsOnScoreboard)
            {
                (DataAccessHelpers.Scoreboards.FirstOrDefault(d => d.Name == Resources.JudgesInterfaceHub) as ScoreboardOutput)
                    ?.ShowMappings(Mappings.GetMappingDictionary(), _containerProvider.GetDivingSettings());
            }
        }

        private List<int?> _availableModules;
        private readonly IContainerProvider _containerProvider;
        /// <summary>
        /// True except during the bulk assignment in RestoreDefaults.
        /// </summary>
        private bool _autoSendToBoardOnChange = true;
        private NotifyingObservableCollection<ScoreboardMapping> _mappings;
        private DebouncedDelegateCommand _restoreDefaultsCommand;
        private bool _showDefsOnScoreboard;
        private bool _swapTrackingEnabled;
    }
}
