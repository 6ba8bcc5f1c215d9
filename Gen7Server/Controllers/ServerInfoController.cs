using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.NetworkModule;
using Microsoft.AspNetCore.Mvc;

namespace Gen7Server.Controllers;

/// <summary>
/// The server-info routes the timer clients call over http ("api/ServerInfo/&lt;call&gt;"), handed on to
/// TimerServerFunctionsService. The clients call them before they hold a token, so they take none.
/// </summary>
[ApiController]
[Route("api/ServerInfo/[action]")]
public class ServerInfoController(TimerServerFunctionsService serverFunctions) : ControllerBase
{
    [HttpGet]
    public Task<ServerInfo> GetServerInfo() => serverFunctions.GetServerInfoAsync();

    [HttpGet]
    public Task<SerialConnectionInfo> GetSerialConnectionInfo() => serverFunctions.GetSerialConnectionInfoAsync();

    [HttpGet]
    public Task<List<VersionMismatch>> GetVersionMismatches() => serverFunctions.GetVersionMismatchesAsync();

    [HttpPost]
    public Task SetArchLightsColor(SetArcLightsColorInfo request) => serverFunctions.SetArchLightsColorAsync(request);

    [HttpPost]
    public Task<int> ShutdownTimer(ShutdownTimerRequest request) => serverFunctions.ShutdownTimerAsync(request);
}
