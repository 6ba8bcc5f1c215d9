/*
 * Collects a sender's name, email address and message for feedback, plus a flag for showing an
 * error message; all of these raise change notification through SetProperty.
 */
using Exceptionless.Models;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class FeedbackViewModel : ConfirmationViewModelBase
{
    private string _emailAddress;
    private bool _errorMessageShowing;
    private string _message;
    private string _name;

    public FeedbackViewModel()
    {
        Title = Resources.SubmitFeedback;
    }

    public string EmailAddress {
        get => _emailAddress;
        set => SetProperty(ref _emailAddress, value);
    }

    /// <summary>
    /// Plain auto-property: an Exceptionless event that, unlike the other properties, raises no
    /// change notification when set.
    /// </summary>
    public Event Error { get; set; }

    public bool ErrorMessageShowing {
        get => _errorMessageShowing;
        set => SetProperty(ref _errorMessageShowing, value);
    }

    public string Message {
        get => _message;
        set => SetProperty(ref _message, value);
    }

    public string Name {
        get => _name;
        set => SetProperty(ref _name, value);
    }
}
