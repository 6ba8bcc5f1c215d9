// Runner for the stand-in timing console and scoreboard: starts both on pseudo-terminals, runs the
// given command with GEN7_TIMING_PORT and GEN7_SCOREBOARD_PORT pointing at them (and, unless set,
// GEN7_TIMEDATECTL=/bin/false and GEN7_DATE_COMMAND=/bin/echo, so no system time setting changes),
// then prints what the scoreboard received.
using System;
using System.Diagnostics;
using System.Linq;

namespace Gen7BusDevices;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: Gen7BusDevices <command> [arguments...]");
            return 2;
        }

        using var console = new TimingConsoleDevice();
        using var scoreboard = new ScoreboardDevice();
        Console.WriteLine($"Timing console stand-in on {console.PortPath}, scoreboard stand-in on {scoreboard.PortPath}");

        var start = new ProcessStartInfo(args[0]);
        args.Skip(1).ToList().ForEach(start.ArgumentList.Add);
        start.Environment["GEN7_TIMING_PORT"] = console.PortPath;
        start.Environment["GEN7_SCOREBOARD_PORT"] = scoreboard.PortPath;
        start.Environment["GEN7_TIMEDATECTL"] = Environment.GetEnvironmentVariable("GEN7_TIMEDATECTL") ?? "/bin/false";
        start.Environment["GEN7_DATE_COMMAND"] = Environment.GetEnvironmentVariable("GEN7_DATE_COMMAND") ?? "/bin/echo";

        using var process = Process.Start(start)!;
        process.WaitForExit();

        Console.WriteLine($"Timing console answered {console.TimeOfDayRequests} time of day request(s)");
        Console.WriteLine(scoreboard.TimeOfDayMessages.Count == 0 ? "Scoreboard received no time of day" : scoreboard.ShowTimeOfDay());
        return process.ExitCode;
    }
}
