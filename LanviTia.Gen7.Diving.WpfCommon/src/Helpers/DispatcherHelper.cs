using System.Threading;
using System.Windows.Threading;

namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

public static class DispatcherHelper
{
    /// <summary>
    /// Lets the dispatcher run the work queued on it (layout, rendering, bindings) before the
    /// caller goes on: a nested frame is pumped until a Background-priority callback ends it.
    /// </summary>
    public static void DoEvents()
    {
        var frame = new DispatcherFrame(true);
        Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(arg =>
        {
            ((DispatcherFrame)arg!).Continue = false;
        }), frame);
        Dispatcher.PushFrame(frame);
    }
}
