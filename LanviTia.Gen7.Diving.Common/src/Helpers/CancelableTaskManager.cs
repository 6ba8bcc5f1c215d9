using System;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    /// <summary>
    /// Runs one task at a time: starting a task cancels the one started before (for example a
    /// timeout that each new chunk of data restarts).
    /// </summary>
    public class CancelableTaskManager
    {
        private readonly object _lockObject = new object();
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();

        public void CancelTask()
        {
            lock (_lockObject)
            {
                _tokenSource.Cancel();
            }
        }

        /// <summary>Cancels the previous task and starts this one; its cancellation is not an error.</summary>
        public Task RunTask(Func<CancellationToken, Task> func)
        {
            CancellationToken token;
            lock (_lockObject)
            {
                _tokenSource.Cancel();
                _tokenSource.Dispose();
                _tokenSource = new CancellationTokenSource();
                token = _tokenSource.Token;
            }

            return Task.Run(async () =>
            {
                try
                {
                    await func(token);
                }
                catch (OperationCanceledException)
                {
                }
            });
        }
    }
}
