using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data.Commands;


namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class ConnectionLostViewModel : ConfirmationViewModelBase
{
    /// <summary>
    /// Runs the OK command to close; any exception, including a failed cast of OkCommand, is
    /// swallowed.
    /// </summary>
    public void CloseWindow() {
        try {
            ((DebouncedDelegateCommand<object>)OkCommand).Execute(this);
        }
        catch { }
    }
}
