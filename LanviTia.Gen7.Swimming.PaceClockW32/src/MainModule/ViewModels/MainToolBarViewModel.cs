/*
 * Drives the main toolbar. It shows an arrow badge when an UpdateAvailableEvent reports an update,
 * navigates the main region to the settings view, and forwards the quick-options request to the
 * shared CommandService. The event subscription is made in the constructor, so the badge reflects
 * updates from the moment the view model is built. The navigation callbacks accept every request
 * and do nothing on arrival or departure.
 */
using LanviTia.Gen7.Swimming.Common.BaseClasses;
using LanviTia.Gen7.Swimming.PaceClockW32.Services;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System;
using LanviTia.Gen7.Swimming.ClientShared.PubSubEvents;

namespace LanviTia.Gen7.Swimming.PaceClockW32.MainModule.ViewModels
{
    public class MainToolBarViewModel : ModelBase, INavigationAware
    {
        private readonly CommandService _commandService;
        private readonly IEventAggregator _eventAggregator;
        private DelegateCommand _goToSettingsCommand;
        private string _settingsUpdateBadge;
        private DelegateCommand _showQuickOptionsCommand;
        private double _toolBarWidth;
        private bool _updateAvailable;
        public MainToolBarViewModel(IEventAggregator eventAggregator, CommandService commandService)
        {
            _eventAggregator = eventAggregator;
            _commandService = commandService;
            // Receiving on the UI thread lets the SettingsUpdateBadge change reach bindings
            // without marshalling.
            _eventAggregator.GetEvent<UpdateAvailableEvent>().Subscribe(UpdateAvailable, ThreadOption.UIThread);
            PropertyChanged += OnPropertyChanged;
        }

        public DelegateCommand GoToSettingsCommand => _goToSettingsCommand ??= new DelegateCommand(GoToSettings);

        public DelegateCommand ShowQuickOptionsCommand => _showQuickOptionsCommand ??= new DelegateCommand(ShowQuickOptions);

        public string SettingsUpdateBadge { get => _settingsUpdateBadge; set => SetProperty(ref _settingsUpdateBadge, value); }

        public double ToolBarWidth { get => _toolBarWidth; set => SetProperty(ref _toolBarWidth, value); }

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation request to this view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        private void GoToSettings()
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            // The parameter "from" carries the value "MainView" to the settings navigation.
            navigationParameters.Add("from", "MainView");
            // The region manager is resolved from the container at each call instead of being
            // injected.
            var regionManager = ContainerLocator.Current.Resolve<IRegionManager>();
            regionManager.RequestNavigate("MainRegion", new Uri("SettingsView", UriKind.Relative), navigationParameters);
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
        }

        private void ShowQuickOptions()
        {
            // The shared command is executed with true as its parameter.
            _commandService.ShowQuickOptionsCommand.Execute(true);
        }

        private void UpdateAvailable(bool obj)
        {
            // The flag is stored, but only the badge text is bound for display.
            _updateAvailable = obj;
            if (obj)
            {
                // True shows an arrow on the settings badge, and false clears it to an empty
                // string.
                SettingsUpdateBadge = "↑";
            }
            else
            {
                SettingsUpdateBadge = string.Empty;
            }
        }
    }
}
