namespace LanviTia.Gen7.Diving.WpfCommon.Interfaces;

/// <summary>
/// Shows a short, non-modal notification (title and message) that closes by itself.
/// </summary>
public interface IPopupService
{
    void ShowPopup(string title, string message);
}
