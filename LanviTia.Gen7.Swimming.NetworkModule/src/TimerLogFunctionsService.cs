/*
 * Packages server log folders into zip archives and hands most of them out as asynchronous streams
 * of data packets. Each public method picks a source directory and a zip path in the temp folder,
 * then calls one of the two private zip builders. GetLatestLogAsync only checks that its zip
 * exists, while the others stream the result through AsyncEnumerableHelpers. The builders delete
 * any old zip before writing, and they delete a partial zip when an exception occurs.
 * ZipLogsInFolder chooses files by a fixed subfolder layout and, when a date range is given, by
 * session start times from the repository and by file creation times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Logging.Helpers;
using LanviTia.Gen7.Swimming.Logging.Server;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using Microsoft.Extensions.Logging;
using Prism;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;

namespace LanviTia.Gen7.Swimming.NetworkModule;

/// <summary>
/// The temp zip names are fixed for each method, so each call replaces the zip that the previous
/// call of the same method wrote.
/// </summary>
public class TimerLogFunctionsService : ITimerLogFunctions
{
    /// <summary>
    /// Chunk size passed to every StreamFileAsAsyncEnumerable call in this class.
    /// </summary>
    private const int LogChunkSize = 1024 * 16; // 16 KB
    private readonly ILogger<TimerLogFunctionsService> _logger;
    private readonly IGenericRepository<SwimmingContext> _swimmingRepository;

    public TimerLogFunctionsService(ILogger<TimerLogFunctionsService> logger, IGenericRepository<SwimmingContext> swimmingRepository)
    {
        _logger = logger;
        _swimmingRepository = swimmingRepository;
    }

    /// <summary>
    /// Starts as null! and has an internal setter, so it stays null until code in the same assembly
    /// assigns it. GetCurrentSessionRawLogsAsync throws ArgumentNullException while it is unset.
    /// </summary>
    public IServerCourseController ServerCourseController { get; internal set; } = null!;

    /// <summary>
    /// Zips the raw log folder of the current session into rawLogs.zip and streams it. No date
    /// range is passed, so ZipLogsInFolder includes everything it finds without filtering. Unlike
    /// the other streaming method, this one does not check that the zip exists before streaming.
    /// </summary>
    [Obsolete]
    public IAsyncEnumerable<DataPacket> GetCurrentSessionRawLogsAsync(CancellationToken ct)
    {
        _logger.LogTraceWithCallerName("{0}", "GetCurrentSessionRawLogsAsync");
        if (ServerCourseController == null)
            throw new ArgumentNullException(nameof(ServerCourseController));

        // The folder is resolved from the Id of the current session and its SwimMeetId.
        var folderPath = _logger.GetRawLogPath(ServerCourseController.CurrentSession.Id,
            ServerCourseController.CurrentSession.SwimMeetId);
        var tempFilePath = Path.Combine(Path.GetTempPath(), "rawLogs.zip");

        ZipLogsInFolder(folderPath, tempFilePath, null, null);

        return AsyncEnumerableHelpers.StreamFileAsAsyncEnumerable(tempFilePath, LogChunkSize, ct);
    }

    /// <summary>
    /// Picks the DebugDec .txt file whose full path sorts last in string order. It returns null
    /// rather than an empty stream when there is none, so callers must check the result.
    /// Directory.GetFiles throws DirectoryNotFoundException when the DebugDec folder is missing.
    /// </summary>
    public IAsyncEnumerable<DataPacket>? GetLatestDebugLogAsync(CancellationToken ct)
    {
        _logger.LogTraceWithCallerName("{0}", "GetLatestDebugLogAsync");
        var debugLogs = Directory.GetFiles(Path.Combine(LoggingHelpers.LogDirectory, "DebugDec"), "*.txt", SearchOption.TopDirectoryOnly)
            .Select(s => new FileInfo(s))
            .OrderBy(f => f.FullName)
            .LastOrDefault();

        return debugLogs != null
            ? AsyncEnumerableHelpers.StreamFileAsAsyncEnumerable(debugLogs.FullName, LogChunkSize, ct, true)
            : default;
    }

    /// <summary>
    /// Builds Logs.zip from ProgramDataDirectory for the given range but does not stream it; it
    /// only confirms that the file exists. A null startDate or endDate makes ZipLogsInFolder
    /// include everything. All work runs synchronously, so the returned task is already complete.
    /// </summary>
    public Task GetLatestLogAsync(DateTime? startDate, DateTime? endDate)
    {
        _logger.LogTraceWithCallerName("{0}", "GetLatestLogAsync");
        // Define the source directory containing log files
        var folderPath = SwimmingConstants.ProgramDataDirectory;

        // Generate a temporary file path for the zip archive
        var tempFilePath = Path.Combine(Path.GetTempPath(), "Logs.zip");
        _logger.LogInformationWithCallerName("\tZipping");
        // Create a zip archive of the log files
        ZipLogsInFolder(folderPath, tempFilePath, startDate, endDate);
        _logger.LogInformationWithCallerName("\tZipping Done");
        // Verify zip file creation success
        if (!File.Exists(tempFilePath))
        {
            // Log information if the zipped file is not found
            _logger.LogInformationWithCallerName("\tZipped File not found!! Aborting");
            // Throw an exception if the zipped file doesn't exist
            throw new FileNotFoundException(tempFilePath);
        }

        // Return a task indicating the successful completion of the operation
        return Task.CompletedTask;
    }
    
    /// <summary>
    /// Zips the whole DiagDataDirectory tree without filtering into a temp zip named after the
    /// timer serial number, then streams it. If the zip was not produced, the existence check
    /// throws FileNotFoundException instead of streaming.
    /// </summary>
    public IAsyncEnumerable<DataPacket> GetStartupDiagnosticsZipAsync(CancellationToken ct)
    {
        _logger.LogTraceWithCallerName("{0}", "GetStartupDiagnosticsZipAsync");
        // Define the source directory containing log files
        var folderPath = LoggingHelpers.DiagDataDirectory;

        // Generate a temporary file path for the zip archive
        var tempFilePath = Path.Combine(Path.GetTempPath(), $"Gen7DiagLogs_{ServerConstants.GetTimerSerialNumber()}.zip");
        _logger.LogInformationWithCallerName("\tZipping");
        // Create a zip archive of just the current folder
        ZipLogsNoFilter(folderPath, tempFilePath);
        _logger.LogInformationWithCallerName("\tZipping Done");
        // Verify zip file creation success
        if (!File.Exists(tempFilePath))
        {
            // Log information if the zipped file is not found
            _logger.LogInformationWithCallerName("\tZipped File not found!! Aborting");
            // Throw an exception if the zipped file doesn't exist
            throw new FileNotFoundException(tempFilePath);
        }

        // Stream the zip archive in chunks
        return AsyncEnumerableHelpers.StreamFileAsAsyncEnumerable(tempFilePath, LogChunkSize, ct);
    }

    private void ZipLogsNoFilter(string path, string tempFilePath)
    {
        _logger.LogTraceWithCallerName("{0}", "ZipLogsNoFilter");
        if (path == null || !Directory.Exists(path)) return;

        // The old zip must go first: CreateFromDirectory throws IOException when the destination
        // already exists, and callers judge success by whether the file exists afterwards.
        if (File.Exists(tempFilePath))
            File.Delete(tempFilePath);

        // Any exception is swallowed without logging. The partial zip is deleted, so the caller's
        // existence check fails.
        try
        {
            if (Directory.Exists(path))
            {
                // With includeBaseDirectory set to false, entries are stored relative to path,
                // without the folder's own name as a prefix.
                ZipFile.CreateFromDirectory(path, tempFilePath, CompressionLevel.Optimal, false);
            }            
        }
        catch (Exception)
        {
            //This call throws if the folder doesn't exist.
            if (File.Exists(tempFilePath))
                File.Delete(tempFilePath);
        }
    }

    /// <summary>
    /// Builds the archive from folderPath and its ServerLogs subfolder, with every entry stored
    /// uncompressed and named by its path relative to folderPath, using '/' separators. With both
    /// dates set, it adds root files, matching session folders, zips inside the range, the fixed
    /// folders in full and desmg/DebugDec filtered by creation time. With either date null, it adds
    /// all of these unfiltered.
    /// </summary>
    void ZipLogsInFolder(string folderPath, string tempFilePath, DateTime? startDate, DateTime? endDate)
    {
        _logger.LogTraceWithCallerName("{0}", "ZipLogsInFolder");
        if (folderPath == null || !Directory.Exists(folderPath)) return;

        if (File.Exists(tempFilePath))
            File.Delete(tempFilePath);

// Every failure inside lands in the catch and leaves no zip. Examples are a missing ServerLogs
// folder, where GetDirectories throws DirectoryNotFoundException, and a Session folder name with
// no underscore, where indexing [1] throws.
try
{
            // List to store directories to exclude
            var folderPath1 = Path.Combine(folderPath, "ServerLogs");
            // Folders whose files are all added recursively, whatever the range. The no-range
            // branch below adds more folders to this list.
            var excludedDirectories1 = new List<string>
            {                
                Path.Combine(folderPath, "ExceptionlessServer"),
                Path.Combine(folderPath1, "DiagData"),
                Path.Combine(folderPath1, "NodeTemperature")
            };

            // Folders whose files are added only when CreationTime lies in [startDate, endDate + 1
            // day). Without a full range they are moved into excludedDirectories1 and added whole.
            var excludedDirectories2 = new List<string>
            {
                Path.Combine(folderPath1, "desmg"),
                Path.Combine(folderPath1, "DebugDec")
            };

            // List of allowed extensions for files in the root folder
            var allowedExtensions = new List<string> { ".db", ".txt", ".json" };

            // Create DirectoryInfo object for the source folder
            var sourceFolder = new DirectoryInfo(folderPath);
            var logFolder = new DirectoryInfo(folderPath1);

            // Get Active Meet Folders
            var activeMeetFolders = logFolder.GetDirectories().ToList()
                .Where(dir => dir.Name.StartsWith("Meet"))
                .Select(dir => dir.FullName).ToList();

            // Get files from the root folder with allowed extensions
            var rootFiles = sourceFolder.GetFiles("*.*", SearchOption.TopDirectoryOnly)
                .Where(file => allowedExtensions.Contains(file.Extension.ToLower()))
                .Select(file => file.FullName)
                .ToList();
            // Top-level .txt files of ServerLogs join the root list. Extensions are lower-cased
            // before matching, so ".TXT" also counts. Later loops use rootFiles to skip paths
            // already added.
            rootFiles.AddRange(logFolder.GetFiles("*.*", SearchOption.TopDirectoryOnly).Where(file => file.Extension.ToLower() == ".txt").Select(file => file.FullName));

            // Create zip archive
            using (FileStream zipToCreate = new(tempFilePath, FileMode.Create))
            {
                using ZipArchive archive = new(zipToCreate, ZipArchiveMode.Create);
                // Add root files to the zip
                foreach (var filePath in rootFiles)
                {
                    // A file can vanish between listing and copying, so each one is checked again.
                    // FileShare.ReadWrite lets files still open for writing elsewhere be read.
                    if (File.Exists(filePath))
                    {
                        var relativePath = Path.GetRelativePath(folderPath, filePath);
                        var normalPath = relativePath.Replace(Path.DirectorySeparatorChar, '/');
                        // The archive is in Create mode, which allows only one open entry at a
                        // time. The using declarations close the entry stream and the file at the
                        // end of this block, before the next CreateEntry.
                        var reopenFile = archive.CreateEntry(normalPath, CompressionLevel.NoCompression);

                        using FileStream originalFileStream = new(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        using var entryStream = reopenFile.Open();
                        originalFileStream.CopyTo(entryStream);
                    }
                }

                // Without a full range, DebugDec, desmg and every Meet* folder move to the
                // whole-folder list. excludedDirectories2 is emptied, so the filtered loop below
                // does nothing.
                if ((startDate == null || endDate == null))
                {
                    excludedDirectories1.AddRange(excludedDirectories2);
                    excludedDirectories2.Clear();
                    excludedDirectories1.AddRange(activeMeetFolders);
                }

                _logger.LogInformationWithCallerName("\tAdding filtered meet zips...");
                if (startDate != null && endDate != null)
                {
                    _logger.LogInformationWithCallerName("\tAdding filtered meet folders...");
                    var filteredFolders = new List<string>();
                    foreach (var activeMeetFolder in activeMeetFolders)
                    {
                        var activeMeetFolderInfo = new DirectoryInfo(activeMeetFolder);
                        // The session id is the segment between the first and second underscore of
                        // a Session* folder name. All sessions are loaded from the repository
                        // again for each meet folder and matched by Id.ToString().
                        var activeSessions = activeMeetFolderInfo.GetDirectories().ToList().Where(dir => dir.Name.StartsWith("Session")).ToList();
                        var sessionIds = activeSessions.Select(dir => dir.Name.Split('_')[1]).ToList();
                        var sessions = _swimmingRepository.GetAllReadOnly<Session>().ToList().Where(x => sessionIds.Contains(x.Id.ToString()));
                        var endDatePlusDay = endDate.Value.AddDays(1);
                        // A session is kept when startDate <= StartTime <= endDate + 1 day. With
                        // endDate at midnight, this covers the whole end day and also the
                        // following midnight instant.
                        var filteredSessions = sessions.Where(x => x.StartTime <= endDatePlusDay && x.StartTime >= startDate);
                        var filteredIdSet = filteredSessions.Select(s => s.Id.ToString()).ToHashSet();
                        filteredFolders.AddRange(activeSessions.Where(dir => filteredIdSet.Contains(dir.Name.Split('_')[1])).Select(dir => dir.FullName).ToList());                        
                    }

                    foreach (var filterFolder in filteredFolders)
                    {
                        var filterFolderInfo = new DirectoryInfo(filterFolder);
                        if (filterFolderInfo.Exists)
                        {
                            // Matching session folders are added recursively, and any folder
                            // removed since it was listed fails the Exists check and is skipped.
                            var filterChildren = filterFolderInfo.GetFiles("*.*", SearchOption.AllDirectories);
                            foreach (var filterChildFile in filterChildren)
                            {
                                var relativeFilterChildFilePath = Path.GetRelativePath(folderPath, filterChildFile.FullName);
                                var normalizeFilterChildFilePath = relativeFilterChildFilePath.Replace(Path.DirectorySeparatorChar, '/');
                                archive.CreateEntryFromFile(filterChildFile.FullName, normalizeFilterChildFilePath, CompressionLevel.NoCompression);
                            }
                        }
                    }
                }

                // Retrieve all zip files in the log folder
                var zipFiles = logFolder.GetFiles("*.*", SearchOption.TopDirectoryOnly).Where(file => file.Extension.ToLower() == ".zip");
                foreach (var zipFile in zipFiles)
                {
                    // With both dates set, a zip is kept only if CreationTime > startDate and <=
                    // endDate + 1 day, so a zip created exactly at startDate is skipped. The
                    // session and folder checks do include the start. Without a range, every zip
                    // is added.
                    if (startDate != null && endDate != null)
                    {
                        if (zipFile.CreationTime <= startDate.Value)
                            continue;
                        if (zipFile.CreationTime > endDate?.AddDays(1))
                            continue;
                    }
                    var relativePath = Path.GetRelativePath(folderPath, zipFile.FullName);
                    var normalPath = relativePath.Replace(Path.DirectorySeparatorChar, '/');
                    archive.CreateEntryFromFile(zipFile.FullName, normalPath, CompressionLevel.NoCompression);
                }

                // Recursively explore subdirectories
                _logger.LogInformationWithCallerName("\tAdding entire folders...");
                // Adds every file in all subdirectories of each listed folder, skipping paths
                // already in rootFiles. Folders that do not exist are skipped.
                foreach (var folder in excludedDirectories1)
                {
                    var folderInfo = new DirectoryInfo(folder);
                    if (folderInfo.Exists)
                    {
                        var children = folderInfo.GetFiles("*.*", SearchOption.AllDirectories);
                        foreach (var childFile in children)
                        {
                            if (!rootFiles.Contains(childFile.FullName))
                            {
                                var relativeChildFilePath =
                                    Path.GetRelativePath(folderPath, childFile.FullName);
                                var normalizeChildFilePath =
                                    relativeChildFilePath.Replace(Path.DirectorySeparatorChar, '/');
                                var reopenChildFile = archive.CreateEntry(normalizeChildFilePath,
                                    CompressionLevel.NoCompression);

                                using FileStream originalFileStream = new(childFile.FullName, FileMode.Open,
                                    FileAccess.Read, FileShare.ReadWrite);
                                using var entryStream = reopenChildFile.Open();
                                originalFileStream.CopyTo(entryStream);
                            }
                        }
                    }
                }

                _logger.LogInformationWithCallerName("\tAdding filtered folders...");
                foreach (var folder in excludedDirectories2)
                {
                    var folderInfo = new DirectoryInfo(folder);
                    if (!folderInfo.Exists) continue;

                    var children = folderInfo.GetFiles("*.*", SearchOption.AllDirectories);
                    // The comparisons use nullable DateTime, so a null date would make them false.
                    // This loop only has folders when both dates are set.
                    var filteredChildren = children.Where(f => ((f.CreationTime >= startDate && f.CreationTime < endDate?.AddDays(1))));
                    foreach (var childFile in filteredChildren)
                    {
                        if (!rootFiles.Contains(childFile.FullName))
                        {
                            var relativeChildFilePath =
                                Path.GetRelativePath(folderPath, childFile.FullName);
                            var normalizeChildFilePath =
                                relativeChildFilePath.Replace(Path.DirectorySeparatorChar, '/');
                            var reopenChildFile = archive.CreateEntry(normalizeChildFilePath,
                                CompressionLevel.NoCompression);

                            using FileStream originalFileStream = new(childFile.FullName, FileMode.Open,
                                FileAccess.Read, FileShare.ReadWrite);
                            using var entryStream = reopenChildFile.Open();
                            originalFileStream.CopyTo(entryStream);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            //This call throws if the folder doesn't exist.
            _logger.LogError(ex, "Zipping logs failed");
            // The catch sits outside the using blocks, so the archive and FileStream are already
            // disposed and the partial zip can be deleted. The caller then finds no file.
            if (File.Exists(tempFilePath))
                File.Delete(tempFilePath);
        }
    }
}
