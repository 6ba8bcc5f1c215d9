/*
 * Reads firmware catalogues from a zip package and fetches firmware images for Gen7 devices,
 * staging both in fixed folders under the user temp path. GetLatestVersionsFromFileAsync extracts
 * the package into the unzip folder, decrypts Gen7Firmware.json, checks its SHA-1 against
 * Checksum.txt, and deserializes the records from a verified copy written to its own temp file.
 * SaveFirmwareFileToDiskAsync builds the device's file name, then either points into that
 * extracted folder or downloads the file into the download folder. CleanupAsync removes both
 * folders afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

using LanviTia.Gen7.Swimming.ClientShared.Helpers;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.Models;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using LanviTia.Gen7.Swimming.SharedData;

using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.WpfCommon.Services.FirmwareUpdateService;

public class FirmwareUpdateService : IFirmwareUpdateService
{
    private readonly HttpClient _httpClient;
    private readonly ILogger<FirmwareUpdateService> _logger;
    private readonly FirmwareUpdateServiceOptions _options;
    private readonly ITimerClientManager _timerClientManager;
    /// <summary>
    /// Set only by SaveFirmwareFileToDiskAsync; before that it is null, so CleanupAsync's
    /// Directory.Exists check on it is false and only the unzip folder is removed.
    /// </summary>
    private string _localDownloadPath;

    /// <summary>
    /// One fixed folder, used both for extraction and for offline firmware lookup, so each new
    /// extraction replaces the previous package's top-level files.
    /// </summary>
    public readonly string _localUnzipPath = Path.Combine(Path.GetTempPath(),"gen7fw_temp");

    public FirmwareUpdateService(
        IOptions<FirmwareUpdateServiceOptions> options,
        ITimerClientManager timerClientManager,
        HttpClient httpClient,
        ILogger<FirmwareUpdateService> logger)
    {
        _options = options.Value;
        _timerClientManager = timerClientManager;
        _httpClient = httpClient;
        _logger = logger;
    }

    private ITimerClient TimerClient => _timerClientManager.GetCurrentConnection<ITimerClient>()!;

    /// <summary>
    /// Deletes both staging folders recursively; any IO error is swallowed and the returned task is
    /// already complete.
    /// </summary>
    public Task CleanupAsync()
    {
        try 
        {
            if (Directory.Exists(_localUnzipPath))
            {
                Directory.Delete(_localUnzipPath, true);
            }
            if (Directory.Exists(_localDownloadPath))
            {
                Directory.Delete(_localDownloadPath, true);
            }
        }
        catch { }

        return Task.CompletedTask;
    }

    public async Task<IEnumerable<FirmwareRecord>> GetLatestVersionsFromFileAsync(String fileName)
    {
        string firmwareDirectoryName = _localUnzipPath;
        // Leftover top-level files go first, since ExtractToDirectory throws when an entry's
        // target file already exists.
        CreateOrClearDirectory(_localUnzipPath);

        ZipFile.ExtractToDirectory(fileName, firmwareDirectoryName);

        string
            fileData =
                await File.ReadAllTextAsync(Path.Combine(firmwareDirectoryName, "Checksum.txt"));
       
        // The checksum text is compared verbatim with an uppercase hex digest that has no
        // separators, so it must match exactly, with no trailing whitespace or newline.
        if (!TryDecryptAndVerifyJsonFile(Path.Combine(firmwareDirectoryName, "Gen7Firmware.json"),
                        fileData, out var decryptedJsonFile))
        {
            // A failed decrypt or checksum gives an empty sequence rather than an exception.
            return Array.Empty<FirmwareRecord> ();
        }

        await using FileStream stream = File.OpenRead(decryptedJsonFile);
        using StreamReader sr = new StreamReader(stream);

        using JsonReader reader = new JsonTextReader(sr);
        JsonSerializer serializer = JsonSerializer.Create();

        return serializer.Deserialize<IEnumerable<FirmwareRecord>>(reader)!;
    }

    public async Task<string> SaveFirmwareFileToDiskAsync(Gen7DeviceNodeFirmwareUpdate device, bool useOfflineFile, CancellationToken ct)
    {
        _localDownloadPath = Path.Combine(Path.GetTempPath(),"gen7fw_tempDl");

        // Timer servers use the raw version string; other devices format all four Version parts,
        // and ToString(4) throws if the Version has fewer parts.
        var fwVersion = (int)device.ProductType == (int)ProductTypeGen7.TimerServer ? device.LatestVersionString : device.LatestVersion.ToString(4);
        var fileName  = (int)device.ProductType == (int)ProductTypeGen7.TimerServer ?
                          GetFirmwareFileName(device.ProductGroup) + "_" + fwVersion + ".ipk" :
                          GetFirmwareFileName(device.ProductGroup) + "_" + fwVersion + ".fwp";

        // Offline mode expects the file among the extracted package, so
        // GetLatestVersionsFromFileAsync must have run first; whether the file exists is not
        // checked.
        string tempFilePath = Path.Combine(useOfflineFile ? _localUnzipPath : _localDownloadPath, fileName);

        // Set before any IO, so the device carries the name even if the download fails.
        device.FileName = fileName;

        try
        {
            if (useOfflineFile) return tempFilePath;

            CreateOrClearDirectory(_localDownloadPath);
            // The file name is relative to the update server address (the client's BaseAddress).
            await _httpClient.DownloadFileAsync(
                new Uri(fileName, UriKind.Relative),
                tempFilePath, null, ct);

            return tempFilePath;
        }
        catch (Exception e)
        {
            // Logs and rethrows, keeping the original exception and stack for the caller.
            _logger.LogError(e, "Failed to upload file");
            throw;
        }
    }


    /// <summary>
    /// Only top-level files are deleted; subfolders and their contents stay.
    /// </summary>
    private static void CreateOrClearDirectory(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        else
        {
            string[] fileNames = Directory.GetFiles(path);
            foreach (string fileName in fileNames) File.Delete(fileName);
        }
    }

    /// <summary>
    /// StreamWriter's default encoding is UTF-8 without a BOM, so the hash covers exactly those
    /// bytes; the stream is rewound so hashing starts at the beginning.
    /// </summary>
    private static Stream GenerateStreamFromString(string s)
    {
        MemoryStream stream = new MemoryStream();
        StreamWriter writer = new StreamWriter(stream);
        writer.Write(s);
        writer.Flush();
        stream.Position = 0;
        return stream;
    }

    /// <summary>
    /// Any product type not listed throws ArgumentOutOfRangeException.
    /// </summary>
    private static string GetFirmwareFileName(ProductTypeGen7 productType) => productType switch
        {
            ProductTypeGen7.TimerDeckPlate => "7TiDP",
            ProductTypeGen7.QuickConnectHub => "7QChub",
            ProductTypeGen7.StartDeckPlate => "7StartDP",
            ProductTypeGen7.ScoreboardController => "7sCH",
            ProductTypeGen7.PRODUCT_TYPE_7TIMER_DEDICATED_BOARD_BIGHEAD => "7FP_BH_QC",
            ProductTypeGen7.ScoreboardDeckPlate => "7ScbdDP",
            ProductTypeGen7.PRODUCT_TYPE_7TIMER_PATH_TO_BACKSTROKE_LED => "7timerPB",
            ProductTypeGen7.TimerSweepLed => "7timerSweep",
            ProductTypeGen7.PRODUCT_TYPE_7TIMER_DRY_TIRTUAL_WALL => "7timerTC",
            ProductTypeGen7.PRODUCT_TYPE_7TIMER_SINGLE_COMPONENT_SCOREBOARD_DEVICE_2ND_GEN => "7timerSCBD",
            ProductTypeGen7.PowerController => "7timerPwrCtrl",

            ProductTypeGen7.TimerServer => "7timerServer",
            _ => throw new ArgumentOutOfRangeException(nameof(productType), productType, null)
        };

    /// <summary>
    /// Retries random names until one is free; the file itself is only created by the caller's
    /// later write.
    /// </summary>
    private static string GetTemporaryFile()
    {
        string filePath;
        do
        {
            filePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        } while (File.Exists(filePath));

        return filePath;
    }

    private bool TryDecryptAndVerifyJsonFile(string jsonPath, string expectedChecksum, out string decryptedJsonFilePath)
    {
        decryptedJsonFilePath = string.Empty;
        try
        {
            var encryptedJsonFile = File.ReadAllText(jsonPath);
            var decryptedJsonFile = CryptoService.DecryptStringAES(encryptedJsonFile, SharedDataConstants.FwpSharedSecret);
            using var decryptedJsonStream = GenerateStreamFromString(decryptedJsonFile);

            var      sha1   = new SHA1CryptoServiceProvider();
            // BitConverter yields pairs like 0A-1B, and stripping the dashes gives 0A1B, the form
            // Checksum.txt must hold.
            var actual =  BitConverter.ToString(sha1.ComputeHash(decryptedJsonStream)).Replace("-", string.Empty, StringComparison.Ordinal);
            if (actual != expectedChecksum)
            {
                return false;
            }

            // The copy is written only after the checksum matches, so the deserializer never reads
            // unverified content.
            decryptedJsonFilePath = GetTemporaryFile();
            File.WriteAllText(decryptedJsonFilePath, decryptedJsonFile);
            return true;
        }
        catch (Exception)
        {
            // Read, decryption or hashing errors all count as a failed check.
            return false;
        }
    }
}
