using LanviTia.WpfHelpers.BaseClasses;


namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class ConnectionLostViewModel : ConfirmationViewModelBase
{
    /// <summary>
    /// Runs the OK command to close; any exception is swallowed.
    /// </summary>
    public void CloseWindow() {
        try {
            OkCommand.Execute(this);
        }
        catch { }
    }
}
