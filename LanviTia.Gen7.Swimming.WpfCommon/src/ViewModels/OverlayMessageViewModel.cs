/*
 * Sets CanClose and CanEscape to false, clears Title and sets Opacity to 0.75 for a message
 * overlay whose text is MessageText.
 */
using LanviTia.WpfHelpers.BaseClasses;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class OverlayMessageViewModel : ConfirmationViewModelBase
{
    private string _messageText;

    public OverlayMessageViewModel()
    {
        CanClose = false;
        CanEscape = false;
        Title = null;
        Opacity = 0.75;
    }

    public string MessageText {
        get => _messageText;
        set => SetProperty(ref _messageText, value);
    }
}
