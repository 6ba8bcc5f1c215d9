/*
 * Sets up a license prompt whose OK and Cancel labels read Accept and Decline, with IsOk starting
 * false.
 */
using System.ComponentModel;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class EulaViewModel : ConfirmationViewModelBase
{
    private bool _showPrivacyPolicy;

    public EulaViewModel()
    {
        IsOk = false;
        OkText = Resources.Accept;
        CancelText = Resources.Decline;
        Title = Resources.LicenseAgreement;

        PropertyChanged += OnPropertyChanged;
    }

    public bool ShowPrivacyPolicy {
        get => _showPrivacyPolicy;
        set => SetProperty(ref _showPrivacyPolicy, value);
    }

    /// <summary>
    /// Listens to its own change events, so toggling ShowPrivacyPolicy swaps Title between the
    /// privacy policy and license agreement texts.
    /// </summary>
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "ShowPrivacyPolicy")
        {
            Title = ShowPrivacyPolicy ? Resources.PrivacyPolicy : Resources.LicenseAgreement;
        }
    }
}
