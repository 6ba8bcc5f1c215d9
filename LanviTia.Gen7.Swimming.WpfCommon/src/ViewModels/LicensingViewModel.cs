/*
 * Tracks which page of the license window is shown, starting at Features and switching whenever a
 * ChangeLicenseWindowViewEvent is published.
 */
using Prism.Events;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.Gen7.Swimming.WpfCommon.LicenseWindowModule.Enums;
using LanviTia.Gen7.Swimming.WpfCommon.LicenseWindowModule.PubSubEvents;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class LicensingViewModel : ConfirmationViewModelBase
{
    private readonly IEventAggregator _eventAggregator;
    private LicenseWindowViewState _viewState;

    public LicensingViewModel(IEventAggregator eventAggregator) {
        _eventAggregator = eventAggregator;

        Title = Resources.LicensedFeaturesView_Title!;
        
        // The handler runs on the UI thread, so it sets ViewState there even when the event is
        // published from another thread; the payload becomes the new ViewState.
        _eventAggregator.GetEvent<ChangeLicenseWindowViewEvent>()
            .Subscribe(OnChangeLicenseWindowView, ThreadOption.UIThread);
        
        ViewState = LicenseWindowViewState.Features;
    }

    public LicenseWindowViewState ViewState {
        get => _viewState;
        set => SetProperty(ref _viewState, value);
    }

    private void OnChangeLicenseWindowView(LicenseWindowViewState obj) {
        ViewState = obj;
    }
}
