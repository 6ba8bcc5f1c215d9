using System;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.ClientShared.AsyncCommand;

/// <summary>
/// Runs an asynchronous method as a command. A null canExecute means the command can always run.
/// Execute (ICommand) starts the work without waiting; ExecuteAsync lets the caller await it.
/// </summary>
public class AsyncCommand : IAsyncCommand
{
    private readonly Func<bool>? _canExecute;
    private readonly Func<Task> _execute;

    public AsyncCommand(Func<Task> execute, Func<bool>? canExecute)
    {
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _canExecute = canExecute;
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter) => _canExecute?.Invoke() ?? true;

    public async void Execute(object? parameter)
    {
        await ExecuteAsync(parameter);
    }

    public Task ExecuteAsync(object? parameter = null) => _execute();

    public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}
