using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.WpfCommon.Models;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

/// <summary>
/// Firmware packages for the timer and its devices: the versions a package holds, the device
/// file taken from it, and removal of the temporary files.
/// </summary>
public interface IFirmwareUpdateService
{
    Task CleanupAsync();

    Task<IEnumerable<FirmwareRecord>> GetLatestVersionsFromFileAsync(string fileName);

    Task<string> SaveFirmwareFileToDiskAsync(Gen7DeviceNodeFirmwareUpdate device, bool useOfflineFile, CancellationToken ct);
}
