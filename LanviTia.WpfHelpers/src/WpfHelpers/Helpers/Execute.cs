namespace LanviTia.WpfHelpers.Helpers
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using LanviTia.WpfHelpers.Data;

    /// <summary>
    /// Runs work on the UI thread. The dispatcher is the one InitializeWithDispatcher saw, else
    /// the application's; with neither, or when already on that thread, the work runs at once.
    /// </summary>
    public class Execute : IExecute
    {
        private static Dispatcher _dispatcher;

        /// <summary>
        /// Makes the calling thread's dispatcher the UI dispatcher; call it on the UI thread.
        /// </summary>
        public static void InitializeWithDispatcher()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        public void OnUIThread(Action action)
        {
            var dispatcher = UIDispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        public Task OnUIThreadAsync(Func<Task> action)
        {
            var dispatcher = UIDispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                return action();
            }

            return dispatcher.InvokeAsync(action).Task.Unwrap();
        }

        private static Dispatcher UIDispatcher => _dispatcher ?? Application.Current?.Dispatcher;
    }
}
