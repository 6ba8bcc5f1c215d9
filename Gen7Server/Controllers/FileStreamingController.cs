using System.Runtime.CompilerServices;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.NetworkModule;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Gen7Server.Controllers;

/// <summary>
/// The file routes of the timer clients ("api/FileStreaming/&lt;call&gt;"): uploads (a form with one part
/// "file") go to the server functions as a packet stream; the latest log is zipped by the log functions
/// into Logs.zip in the temp folder, which is sent back.
/// </summary>
[ApiController]
[Authorize]
[Route("api/FileStreaming/[action]")]
public class FileStreamingController(TimerServerFunctionsService serverFunctions, TimerLogFunctionsService logFunctions) : ControllerBase
{
    private const int PacketSize = 1024 * 1024;

    [HttpPost]
    [DisableRequestSizeLimit]
    public async Task<IActionResult> UploadFirmwarePackage(IFormFile file, CancellationToken ct)
    {
        await serverFunctions.UploadFirmwarePackageAsync(ReadPackets(file, ct), new UploadPackageInfo(file.FileName));
        return Ok();
    }

    [HttpPost]
    [DisableRequestSizeLimit]
    public async Task<IActionResult> UploadServerUpdatePackage(IFormFile file, CancellationToken ct)
    {
        await serverFunctions.UploadServerUpdatePackageAsync(ReadPackets(file, ct), new UploadPackageInfo(file.FileName));
        return Ok();
    }

    [HttpGet]
    public async Task<IActionResult> GetLatestLog(DateTime? startDate, DateTime? endDate)
    {
        await logFunctions.GetLatestLogAsync(startDate, endDate);
        return PhysicalFile(Path.Combine(Path.GetTempPath(), "Logs.zip"), "application/zip", "Logs.zip");
    }

    private static async IAsyncEnumerable<DataPacket> ReadPackets(IFormFile file, [EnumeratorCancellation] CancellationToken ct)
    {
        await using var stream = file.OpenReadStream();
        var total = (file.Length + PacketSize - 1) / PacketSize;
        var buffer = new byte[PacketSize];
        int read;
        for (var number = 0L; (read = await stream.ReadAsync(buffer, ct)) > 0; number++)
        {
            yield return new DataPacket(number, total, buffer[..read]);
        }
    }
}
