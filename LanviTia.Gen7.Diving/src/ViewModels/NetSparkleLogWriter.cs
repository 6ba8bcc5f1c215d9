/*
 * Adapts NetSparkleUpdater's logger interface to Microsoft.Extensions.Logging, writing each
 * message at Information level and passing the arguments as template values when the array is not
 * null.
 */
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Diving.ViewModels;

public class NetSparkleLogWriter : NetSparkleUpdater.Interfaces.ILogger
{
    public NetSparkleLogWriter(ILogger<MainWindowViewModel> logger)
    {
        _logger = logger;
    }

    public void PrintMessage(string message, params object[] arguments)
    {
        if (arguments != null)
            _logger.LogInformation(message, arguments);
        else
            _logger.LogInformation(message);
    }

    private readonly ILogger<MainWindowViewModel> _logger;
}
