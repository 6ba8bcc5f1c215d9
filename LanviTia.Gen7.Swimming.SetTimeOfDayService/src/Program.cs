/*
 * Turns off network time sync on Linux, asks the timing controller for the time of day at startup,
 * then sends the machine's local time to the scoreboard. The timing controller is set up first;
 * after a fixed pause the system clock is read and sent to the scoreboard. Both controller
 * interfaces share one EventAggregator and are disposed when Main returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.HardwareModule;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Prism.Events;

namespace LanviTia.Gen7.Swimming.SetTimeOfDayService
{
    class Program
    {
        static async Task Main(string[] args)
        {
            ILoggerFactory loggerFactory = LoggerFactory.Create(builder =>
              builder.AddFilter("Microsoft", LogLevel.Warning)
                 .AddFilter("System", LogLevel.Warning)
                 .AddConsole());
            var logger = loggerFactory.CreateLogger<Program>();
            logger.LogInformation("Set Time of Day Service");

            // On other platforms the timedatectl step is skipped and the controllers are still
            // used.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                // GEN7_TIMEDATECTL names another tool in its place (a test points it at a harmless one).
                var procStartInfo = new ProcessStartInfo(Environment.GetEnvironmentVariable("GEN7_TIMEDATECTL") ?? "/usr/bin/timedatectl", "set-ntp no");
                procStartInfo.UseShellExecute = true;

                try
                {
                Process process = Process.Start(procStartInfo);
                await process.WaitForExitAsync();
                // A nonzero exit is only logged, and startup carries on.
                if (process.ExitCode != 0) logger.LogError($"{procStartInfo.FileName} set-ntp no failed: exit code {process.ExitCode}");
                process.Close();
                }
                catch (Win32Exception e)
                {
                    // A missing or not permitted tool is reported; the console time is still read.
                    logger.LogError($"{procStartInfo.FileName} set-ntp no failed: {e.Message}");
                }
            }
            
            var eventAggregator = new EventAggregator();

            using var tci = new TimingControllerInterface(null, null, loggerFactory.CreateLogger<TimingControllerInterface>(), eventAggregator);
            // Both flags are set before InitializeComms, so the connection is opened with these
            // settings.
            tci.IsSimulator.Value = false;
            tci.IsForTimeOfDayService.Value = true;
            await tci.InitializeComms();
            await tci.RequestTimeOfDayForStartup();
            // This is a fixed 750 ms wait, not a wait for confirmation, and it comes before the
            // clock is read below.
            await Task.Delay(750);
            logger.LogInformation("Time of Day Set");

            using var sci = new ScoreboardControllerInterface(null, eventAggregator, loggerFactory.CreateLogger<ScoreboardControllerInterface>());
            sci.IsSimulator.Value = false;
            await sci.InitializeComms();
            // Each cast field fits in a byte, for example hour 23 or month 12.
            var now = DateTime.Now.ToLocalTime();
            // The year goes to the scoreboard as a word, so the full year is sent, as the server does.
            await sci.SetTimeOfDay((byte)now.Hour, (byte)now.Minute, (byte)now.Second, (byte)now.Month, (byte)now.Day, now.Year, false);
            logger.LogInformation("Scoreboard T.O.D. set");

            // This pause runs before the using declarations dispose sci and then tci at the end of
            // Main.
            await Task.Delay(750);
        }
    }
}
