/*
 * Holds the feedback dialog's fields (name, email address and message) plus a flag that shows an
 * error message. The view model listens to its own PropertyChanged event, so toggling that flag
 * also sets the border thickness the view binds to. Error is a plain property and raises no change
 * notification.
 */
using System.ComponentModel;
using System.Windows;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;
using Exceptionless.Models;

namespace LanviTia.Gen7.Diving.ViewModels;

public class FeedbackViewModel : ConfirmationViewModelBase
{
    private Thickness _borderThickness;

    private string _emailAddress;

    private string _message;

    private string _name;

    private bool _showErrorMessage;

    public FeedbackViewModel()
    {
        Title = Resources.SubmitFeedback;
        BorderThickness = new Thickness(0);
        // Subscribing to its own event ties BorderThickness to ShowErrorMessage for every later
        // change of the flag.
        PropertyChanged += OnPropertyChanged;
    }

    public Thickness BorderThickness
    {
        get => _borderThickness;
        set => SetProperty(ref _borderThickness, value);
    }

    public string EmailAddress
    {
        get => _emailAddress;
        set => SetProperty(ref _emailAddress, value);
    }

    public Event? Error { get; set; }

    public string Message
    {
        get => _message;
        set => SetProperty(ref _message, value);
    }

    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    public bool ShowErrorMessage
    {
        get => _showErrorMessage;
        set => SetProperty(ref _showErrorMessage, value);
    }

    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs args)
    {
        if (args.PropertyName == nameof(ShowErrorMessage))
        {
            // The border is 2 when the error is shown and 0 otherwise; the constructor starts it
            // at 0 to match the initial false flag.
            BorderThickness = ShowErrorMessage ? new Thickness(2) : new Thickness(0);
        }
    }
}
