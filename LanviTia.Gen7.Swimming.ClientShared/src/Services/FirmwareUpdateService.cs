/*
 * Fetches and unpacks update packages for the client software and the timing devices, and reads
 * the list of latest versions either online or from an offline firmware zip. Online, the list
 * comes from a JSON endpoint, with the client version from the update server added to it. Offline,
 * the zip is extracted into _localUnzipPath, and its encrypted Gen7Firmware.json is decrypted and
 * checked against Checksum.txt before being read. SaveFirmwareFileToDiskAsync then either points
 * into that extracted folder or downloads into a second temp folder, so the offline path relies on
 * GetLatestVersionsFromFileAsync having run first. CleanupAsync removes both temp folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.AutomaticUpdates;
using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.ClientShared.Interfaces;
using LanviTia.Gen7.Swimming.ClientShared.Models;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.SharedData;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using static LanviTia.Gen7.Swimming.ClientShared.Helpers.NetworkHelpers;

namespace LanviTia.Gen7.Swimming.ClientShared.Services;

public class FirmwareUpdateService : IFirmwareUpdateService
{
  private readonly HttpClient _httpClient;
  private readonly ILogger<FirmwareUpdateService> _logger;
  private readonly FirmwareUpdateServiceOptions _options;
  private readonly ITimerClientManager _timerClientManager;
  /// <summary>
  /// Fixed temp folder shared by offline zip extraction, the offline firmware path and cleanup; its
  /// top-level files are cleared and refilled on each GetLatestVersionsFromFileAsync call.
  /// </summary>
  public readonly string _localUnzipPath = Path.Combine(Path.GetTempPath(), "gen7fw_temp");
  /// <summary>
  /// Set only by SaveFirmwareFileToDiskAsync; until then it is null, and CleanupAsync skips it
  /// because Directory.Exists returns false for null.
  /// </summary>
  private string _localDownloadPath = null!;

  public FirmwareUpdateService(IOptions<FirmwareUpdateServiceOptions> options,
    ITimerClientManager timerClientManager,
    HttpClient httpClient,
    ILogger<FirmwareUpdateService> logger)
  {
    _options = options.Value;
    _timerClientManager = timerClientManager;
    _httpClient = httpClient;
    _logger = logger;
  }

  /// <summary>
  /// Asks the manager for its current connection on every access rather than keeping one.
  /// </summary>
  private ITimerClient TimerClient => _timerClientManager.GetCurrentConnection<ITimerClient>();

  /// <summary>
  ///   Cleans up the temp directory that is used to unzip downloaded files for updating. Also deletes any ipk/fwp
  ///   files temporarily downloaded
  /// </summary>
  public Task CleanupAsync()
  {
    // Any deletion failure, such as a file still in use, is swallowed so cleanup does not throw;
    // the returned task is already complete.
    try
    {
      if (Directory.Exists(_localUnzipPath))
        Directory.Delete(_localUnzipPath, true);
      if (Directory.Exists(_localDownloadPath))
        Directory.Delete(_localDownloadPath, true);
    }
    catch
    {
      // ignored
    }

    return Task.CompletedTask;
  }

  /// <summary>
  ///   Downloads the Client software installer zip to the given path and unzips it. Use the progress to report status.
  /// </summary>
  /// <param name="zipFilePath">Path to File</param>
  /// <param name="progressStatus">Download Progress Status</param>
  /// <param name="ct">Cancellation Token</param>
  /// <returns>The path to the downloaded and unzipped software installer file</returns>
  public async Task<string?> DownloadClientSoftwareAsync(string zipFilePath,
    IProgress<(long? Progress, long? TotalBytes, FirmwareUpdateStatus Status)> progressStatus,
    CancellationToken ct = default)
  {
    // Extracting is reported before the download starts; Downloading reports from the progress
    // callback follow it.
    progressStatus.Report((null, null, FirmwareUpdateStatus.Extracting));

    // Starts at 100 and is replaced by each total the progress callback sees, so the final
    // ReadyToInstall report carries the real size once any progress has arrived.
    var totalBytes = 100L;
    var progress = new Progress<(long Bytes, long TotalBytes)>(tuple =>
    {
      var (bytes, totalBytesTransferred) = tuple;
      totalBytes = totalBytesTransferred;
      progressStatus.Report((bytes, totalBytesTransferred, FirmwareUpdateStatus.Downloading));
    });
    try
    {
      var downloadUri = await GetLatestClientDownloadOnlineAsync();
      await _httpClient.DownloadFileAsync(downloadUri.AbsoluteUri,
        zipFilePath, progress, ct, 1024);
      _logger.LogDebugWithCallerName(
        "{0} : Successfully downloaded install package");

      _logger.LogDebugWithCallerName("{0} : Extracting zip");
      // The extension check runs after the download, on the caller's path; any path containing
      // .zip in any letter case passes.
      if (zipFilePath.IndexOf(".ZIP", StringComparison.OrdinalIgnoreCase) < 0)
        throw new FileNotFoundException(zipFilePath +
                                        " is not a .Zip");
      // Turns the zip path into a folder path, e.g. C:\Temp\pkg.zip becomes C:\Temp\pkg\; an
      // existing folder is deleted first because ExtractToDirectory fails when a target file
      // already exists.
      var unzipPath = Regex.Replace(zipFilePath, ".zip", "\\", RegexOptions.IgnoreCase);
      _logger.LogDebug(unzipPath);
      if (Directory.Exists(unzipPath))
        Directory.Delete(unzipPath, true);
      ZipFile.ExtractToDirectory(zipFilePath, unzipPath);
      // An .msi is preferred, then the first InstallGen7Swimming*.exe; if neither exists the
      // method returns null, after still reporting ReadyToInstall.
      var setupExePath = Directory.GetFiles(unzipPath, "*.msi").FirstOrDefault();
      if (string.IsNullOrWhiteSpace(setupExePath))
        setupExePath = Directory.GetFiles(unzipPath, "InstallGen7Swimming*.exe")
          .FirstOrDefault();
      _logger.LogDebugWithCallerName("{0} : Successfully extracted zip: " +
                                     setupExePath);
      progressStatus.Report((totalBytes, totalBytes, FirmwareUpdateStatus.ReadyToInstall));
      return setupExePath;
    }
    catch (OperationCanceledException)
    {
      // Cancellation is not treated as an error: it reports Canceled and returns null, while any
      // other failure is reported, logged and rethrown.
      progressStatus.Report((null, null, FirmwareUpdateStatus.Canceled));
      return null;
    }
    catch (Exception ex)
    {
      progressStatus.Report((null, null, FirmwareUpdateStatus.Error));
      _logger.LogErrorWithCallerName(ex, "{0} : Failed!");
      throw;
    }
  }

  /// <summary>
  ///   Gets the latest client URI available from the update server
  /// </summary>
  public async Task<Uri> GetLatestClientDownloadOnlineAsync()
  {
    // The update check is synchronous, so it runs on the thread pool; new Uri throws if the
    // returned text is not an absolute URI.
    return await Task.Run(() =>
    {
      var response = AutomaticUpdateCheck.GetLatestDownload(_options.SwimSoftwareProductName);
      return new Uri(response);
    });
  }

  /// <summary>
  ///   Gets the latest client version available from the update server
  /// </summary>
  public async Task<FirmwareRecord?> GetLatestClientVersionOnlineAsync()
  {
    try
    {
      var latestClientVersion = await Task.Run(() =>
      {
        // When there is no internet or the update server is unreachable, null is returned without
        // asking for a version.
        if (!IsInternetConnected() || !AutomaticUpdateCheck.IsUpdateServerAvailable())
          return null;

        return AutomaticUpdateCheck.GetLatestVersion(_options.SwimSoftwareProductName);
      }).ConfigureAwait(false);
      if (latestClientVersion == null)
        return null;
      // Wraps the client version as a SwimSoftware record so it can sit in the same list as device
      // firmware in GetLatestVersionsOnlineAsync.
      var clientRecord = new FirmwareRecord
      {
        Product = ProductTypeGen7.SwimSoftware,
        Version = latestClientVersion
      };
      return clientRecord;
    }
    catch (Exception oe)
    {
      // Every failure, including the connectivity checks, is logged as a warning and becomes a
      // null result.
      _logger.LogWarning("GetLatestClientVersionOnlineAsync Failed. " + oe.Message);
    }

    return null;
  }
 
  public async Task<string> SaveFirmwareFileToDiskAsync(
    Gen7DeviceNodeFirmwareUpdate device, bool useOfflineFile, CancellationToken ct)
  {
    // Sets the download folder used here and by CleanupAsync; each call assigns the same path.
    _localDownloadPath = Path.Combine(Path.GetTempPath(),
      "gen7fw_tempDl");
    var versionString = device.ProductType == ProductTypeGen7.ServerAndEmbedded
      ? device.LatestVersionString
      : device.LatestVersion.ToString(4);

    var fileNameWithExtension = device.ProductType == ProductTypeGen7.ServerAndEmbedded
      ? (GetFirmwareFileName(device.ProductGroup) + "_" + versionString + ".ipk")
      : (GetFirmwareFileName(device.ProductGroup) + "_" + versionString +
         ".fwp");

    var tempFilePath = Path.Combine(useOfflineFile ? _localUnzipPath : _localDownloadPath,
      fileNameWithExtension);
    // FileName is recorded on the device in both modes, before any download.
    device.FileName = fileNameWithExtension;

    try
    {
      // Offline mode only builds the path into the extracted zip folder; it does not check that
      // the file exists.
      if (useOfflineFile) return tempFilePath;

      // Top-level files from earlier downloads are removed before the new one is written.
      CreateOrClearDirectory(_localDownloadPath);
      // Only the file name is passed as the download address.
      await _httpClient.DownloadFileAsync(fileNameWithExtension,
        tempFilePath, ct: ct);
      return tempFilePath;
    }
    catch (Exception ex)
    {
      _logger.LogError(ex, "Failed to upload file");
      throw;
    }
  }

  /// <summary>
  ///   Gets the latest versions based off a file contents.
  /// </summary>
  public async Task<IEnumerable<FirmwareRecord>> GetLatestVersionsFromFileAsync(string fileName)
  {
    var localUnzippedFolder = _localUnzipPath;
    // Old files are removed so ExtractToDirectory, which fails on existing files, can write the
    // new zip's contents.
    CreateOrClearDirectory(localUnzippedFolder);
    ZipFile.ExtractToDirectory(fileName, localUnzippedFolder);

    var getDecryptionFile = File.ReadAllTextAsync(Path.Combine(localUnzippedFolder,
      "Checksum.txt"));

    var tempFilePath = Path.Combine(localUnzippedFolder, "Gen7Firmware.json");
    var checksumText =
      await getDecryptionFile.ConfigureAwait(false);

    // A failed decrypt or a checksum mismatch yields an empty list rather than an exception.
    if (!TryDecryptAndVerifyJsonFile(tempFilePath, checksumText,
          out var decryptedJsonFilePath))
      return Array.Empty<FirmwareRecord>();

    // Reads the verified plaintext from its random temp file and deserializes it with
    // Newtonsoft.Json.
    await using var file = File.OpenRead(decryptedJsonFilePath);
    using var sr = new StreamReader(file);
    using JsonReader reader = new JsonTextReader(sr);
    var serializer = JsonSerializer.Create();
    return serializer.Deserialize<IEnumerable<FirmwareRecord>>(reader);
  }

  /// <summary>
  /// Only top-level files are deleted; subfolders and their contents remain.
  /// </summary>
  private static void CreateOrClearDirectory(string path)
  {
    if (!Directory.Exists(path))
    {
      Directory.CreateDirectory(path);
      return;
    }

    foreach (var filePath in Directory.GetFiles(path)) File.Delete(filePath);
  }

  /// <summary>
  /// Writes the text through a StreamWriter that is left undisposed so the stream stays open, then
  /// rewinds the stream so the hash reads it from the start.
  /// </summary>
  private static Stream GenerateStreamFromString(string s)
  {
    var stream = new MemoryStream();
    var writer = new StreamWriter(stream);
    writer.Write(s);
    writer.Flush();
    stream.Position = 0;
    return stream;
  }

  #region Helpers

  private static string GetFirmwareFileName(ProductTypeGen7 productType)
  {
    // Maps a product group to its firmware file prefix; any other value, including SwimSoftware,
    // throws ArgumentOutOfRangeException.
    return productType switch
    {
      ProductTypeGen7.AutoStart => "7StartDP",
      ProductTypeGen7.ChutePanel => "7sCH",
      ProductTypeGen7.FinishPanel => "7FP_BH_QC",
      ProductTypeGen7.QChub => "7QChub",
      ProductTypeGen7.ScoreboardPanel => "7ScbdDP",
      ProductTypeGen7.TimerPanel => "7TiDP",
      ProductTypeGen7.TimerPanelWithButtonBoard => "7timerPB",
      ProductTypeGen7.ServerAndEmbedded => "7timerServer",
      ProductTypeGen7.TimerSweep => "7timerSweep",
      ProductTypeGen7.TimerTouchColor => "7timerTC",
      ProductTypeGen7.TimerScbd => "7timerSCBD",
      ProductTypeGen7.TimerPwrCtrl => "7timerPwrCtrl",
      _ => throw new ArgumentOutOfRangeException(nameof(productType), productType, null)
    };
  }

  #endregion Helpers

  #region File Logic

  public async Task<IEnumerable<FirmwareRecord>?> GetLatestVersionsOnlineAsync()
  {
    // Null means offline, as distinct from the empty list given when the endpoint returns JSON
    // null.
    if (!IsInternetConnected())
      return null;

    var clientRecord = await GetLatestClientVersionOnlineAsync();
    // Errors from the firmware list request are not caught here and reach the caller, while the
    // client version lookup handles its own.
    var latestVersions =
      (await _httpClient.GetFromJsonAsync<IEnumerable<FirmwareRecord>>(_options.FirmwareRequestUri))
      ?? Array.Empty<FirmwareRecord>();
    if (clientRecord != null)
      latestVersions = latestVersions.Append(clientRecord);
    return latestVersions;
  }

  /// <summary>
  /// Tries random names in the temp folder until one is unused; the file itself is only created by
  /// the later write.
  /// </summary>
  private static string GetTemporaryFile()
  {
    string path;
    do
    {
      path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    } while (File.Exists(path));

    return path;
  }

  private bool TryDecryptAndVerifyJsonFile(string jsonPath, string expectedChecksum, out string decryptedJsonFilePath)
  {
    decryptedJsonFilePath = string.Empty;
    try
    {
      // The encrypted JSON is decrypted with the shared secret before hashing, so the checksum
      // covers the plaintext.
      var jsonEncryptedText = File.ReadAllText(jsonPath);
      //decrypt Json
      var jsonDecryptedText = CryptoService.DecryptStringAES(jsonEncryptedText,
        SharedDataConstants.FwpSharedSecret);
      //verify checksum

      using (var stream = GenerateStreamFromString(jsonDecryptedText))
      {
        var sha = new SHA1CryptoServiceProvider();
        // SHA-1 of the plaintext, as uppercase hex with dashes removed, must equal Checksum.txt's
        // text exactly, so any surrounding whitespace in that file causes a mismatch.
        var checksumValueJson = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-",
          string.Empty,
          StringComparison.Ordinal);
        if (checksumValueJson != expectedChecksum)
          return false;
      }

      // The plaintext is written to a fresh temp file only after the checksum matches; any
      // exception along the way returns false with an empty path.
      decryptedJsonFilePath = GetTemporaryFile();
      File.WriteAllText(decryptedJsonFilePath, jsonDecryptedText);
      return true;
    }
    catch (Exception)
    {
      return false;
    }
  }

  #endregion
}
