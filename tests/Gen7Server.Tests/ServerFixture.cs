using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using LanviTia.Gen7.Swimming.Common.Extensions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Gen7Server.Tests;

/// <summary>
/// The server started in-process in Demo (simulated hardware) on a free loopback port, with its data,
/// the serial link's network settings and the secrets file in a temp folder; the JWT signing secret and
/// the meet-management client's secret are made for the run. The serial link's port does not exist, so
/// the link stays closed and this machine's network configuration is never touched.
/// </summary>
public sealed class ServerFixture : IAsyncLifetime
{
    private readonly string _directory = Path.Combine(Path.GetTempPath(), "gen7server-tests-" + Guid.NewGuid().ToString("N"));
    private WebApplication? _app;
    private Task? _run;

    public string BaseAddress { get; private set; } = "";

    public string MeetManagementSecret { get; } = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

    public async Task InitializeAsync()
    {
        Directory.CreateDirectory(_directory);
        Environment.SetEnvironmentVariable("GEN7_CONNMANCTL_PATH", "/bin/true");
        Environment.SetEnvironmentVariable("GEN7_CONNMAN_CONFIG_DIRECTORY", _directory);
        Environment.SetEnvironmentVariable("GEN7_SERIAL_INTERFACE_PORT", Path.Combine(_directory, "no-serial-port"));
        Environment.SetEnvironmentVariable("GEN7_SHARED_DATA_FILE", Path.Combine(_directory, "shareddata.json"));
        foreach (var hardwarePort in new[] { "GEN7_TIMING_PORT", "GEN7_SCOREBOARD_PORT", "GEN7_POWER_PORT" })
        {
            Environment.SetEnvironmentVariable(hardwarePort, null);
        }

        using (var probe = new TcpListener(IPAddress.Loopback, 0))
        {
            probe.Start();
            BaseAddress = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
        }

        var started = new TaskCompletionSource<WebApplication>(TaskCreationOptions.RunContinuationsAsynchronously);
        _run = Program.RunAsync(
        [
            "--environment", "Demo",
            $"--{Program.DataDirectorySetting}={_directory}",
            $"--Kestrel:Endpoints:Timer:Url={BaseAddress}",
            $"--JwtToken:Secret={Convert.ToHexString(RandomNumberGenerator.GetBytes(32))}",
            $"--ClientAuthentication:Clients:1:Secret={MeetManagementSecret}",
            "--sim"
        ], started);
        // A start that fails ends the run first and throws here.
        await await Task.WhenAny(started.Task, _run);
        _app = await started.Task;
    }

    /// <summary>
    /// A hub connection made as the timer clients make theirs: the Newtonsoft protocol with the shared
    /// serializer settings.
    /// </summary>
    public async Task<HubConnection> ConnectAsync()
    {
        var connection = new HubConnectionBuilder()
            .WithUrl(BaseAddress + "/Hub/Timer")
            .AddNewtonsoftJsonProtocol(options => options.PayloadSerializerSettings.AddGen7JsonSerializerOptions())
            .Build();
        await connection.StartAsync();
        return connection;
    }

    public async Task DisposeAsync()
    {
        _app?.Lifetime.StopApplication();
        if (_run != null)
        {
            await _run;
        }

        SqliteConnection.ClearAllPools();
        try
        {
            Directory.Delete(_directory, recursive: true);
        }
        catch (IOException)
        {
            // The server's log writer may still hold a file; the folder is in the temp folder.
        }
    }
}
