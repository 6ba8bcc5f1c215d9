namespace LanviTia.WpfHelpers.Data
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public interface IExecute
    {
        /// <summary>
        /// Runs the action on the UI thread and returns when it has run.
        /// </summary>
        void OnUIThread(Action action);

        /// <summary>
        /// Starts the asynchronous work on the UI thread; the task completes when that work does.
        /// </summary>
        Task OnUIThreadAsync(Func<Task> action);
    }
}
