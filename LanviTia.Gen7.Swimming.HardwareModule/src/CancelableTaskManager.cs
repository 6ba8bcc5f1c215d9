/*
 * Runs one asynchronous job at a time: starting a job cancels the token passed to the previous
 * one. If a job throws a cancellation exception, it is logged and not rethrown.
 */
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.HardwareModule;

public class CancelableTaskManager
{
    private readonly object _lockObject = new object();
    private Task _task;
    private CancellationTokenSource _tokenSource;

    public CancelableTaskManager()
    {
        _tokenSource = new CancellationTokenSource();
    }

    public void CancelTask()
    {
        _tokenSource.Cancel();
    }

    public Task RunTask(Func<CancellationToken, Task> func, ILogger logger)
    {
        // Signals the previously started job to stop before its token source is replaced, so two
        // jobs started here are not both left uncancelled.
        _tokenSource.Cancel();

        _tokenSource = new CancellationTokenSource();
        _task = Task.Run(async () =>
            {
                try { await func.Invoke(_tokenSource.Token); }
                catch (OperationCanceledException) { logger?.LogInformation("Previous Task Canceled"); }
            }, 
            _tokenSource.Token);

        return _task;
    }
}
