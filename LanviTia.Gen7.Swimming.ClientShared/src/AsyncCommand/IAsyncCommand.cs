using System.Threading.Tasks;
using System.Windows.Input;

namespace LanviTia.Gen7.Swimming.ClientShared.AsyncCommand;

/// <summary>
/// A command whose work is asynchronous, so that a caller can await it (for example the shutdown
/// operations, which must finish before the client exits).
/// </summary>
public interface IAsyncCommand : ICommand
{
    Task ExecuteAsync(object? parameter = null);
}
