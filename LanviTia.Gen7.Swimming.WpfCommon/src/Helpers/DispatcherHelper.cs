/*
 * Pumps the current thread's dispatcher in a nested loop until the queued Background-priority
 * callback runs, so pending higher-priority work is processed before returning.
 */
using System.Threading;
using System.Windows.Threading;
namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers
{
    public static class DispatcherHelper
    {
        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame(true);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new SendOrPostCallback(arg =>
            {
                var f = arg as DispatcherFrame;
                f.Continue = false;
            }), frame);
            // Blocks here until the callback above clears Continue.
            Dispatcher.PushFrame(frame);
        }
    }
}
