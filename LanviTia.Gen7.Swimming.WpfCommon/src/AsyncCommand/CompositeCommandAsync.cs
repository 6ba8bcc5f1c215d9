using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanviTia.Gen7.Swimming.ClientShared.AsyncCommand;

namespace LanviTia.Gen7.Swimming.WpfCommon.AsyncCommand;

/// <summary>
/// A composite of asynchronous commands: views register their commands, and ExecuteAsync runs
/// every registered command that can execute, one after the other, and completes when the last
/// one has. CanExecute is true while at least one registered command can run.
/// </summary>
public class CompositeCommandAsync : IAsyncCommand
{
    private readonly List<IAsyncCommand> _registeredCommands = new();

    public event EventHandler? CanExecuteChanged;

    private IReadOnlyList<IAsyncCommand> RegisteredCommands
    {
        get
        {
            lock (_registeredCommands)
            {
                return _registeredCommands.ToList();
            }
        }
    }

    public bool CanExecute(object? parameter) => RegisteredCommands.Any(c => c.CanExecute(parameter));

    public async void Execute(object? parameter)
    {
        await ExecuteAsync(parameter);
    }

    public async Task ExecuteAsync(object? parameter = null)
    {
        foreach (var command in RegisteredCommands)
        {
            if (command.CanExecute(parameter))
            {
                await command.ExecuteAsync(parameter);
            }
        }
    }

    public void RegisterCommand(IAsyncCommand command)
    {
        if (command == null) throw new ArgumentNullException(nameof(command));
        if (command == this) throw new ArgumentException("A composite command cannot register itself.", nameof(command));

        lock (_registeredCommands)
        {
            if (_registeredCommands.Contains(command))
            {
                return;
            }

            _registeredCommands.Add(command);
        }

        command.CanExecuteChanged += OnRegisteredCommandCanExecuteChanged;
        OnRegisteredCommandCanExecuteChanged(this, EventArgs.Empty);
    }

    private void OnRegisteredCommandCanExecuteChanged(object? sender, EventArgs e)
    {
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
