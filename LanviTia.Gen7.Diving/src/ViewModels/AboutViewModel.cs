/*
 * Backs the About dialog with two commands. One packs every file in the application's data folder,
 * plus recent .NET Runtime error events from the Windows Application log, into a ZIP archive the
 * user chooses. The other opens a feedback dialog and submits what the user enters through the
 * Exceptionless client. The injected services supply the save-file dialog, the message boxes and
 * the feedback dialog. Log compiling first writes the events to a temporary file, copies
 * everything into the archive, then deletes the temporary file whatever the outcome.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using Exceptionless;
using Exceptionless.Logging;

namespace LanviTia.Gen7.Diving.ViewModels;

public class AboutViewModel : ConfirmationViewModelBase
{
    private readonly IDialogService _dialogService;

    private readonly IFileDialogService _fileDialogService;

    private DebouncedDelegateCommand? _compileLogsCommand;

    private DebouncedDelegateCommand? _sendFeedbackCommand;

    private string? _softwareVersion;

    /// <summary>
    /// Builds the window title from two localized resource strings joined by a space, and keeps the
    /// services for the command handlers.
    /// </summary>
    public AboutViewModel(IDialogService dialogService, IFileDialogService fileDialogService)
    {
        Title = Resources.About + " " + Resources.ApplicationTitle;
        _dialogService = dialogService;
        _fileDialogService = fileDialogService;
    }

    public DebouncedDelegateCommand CompileLogsCommand
    {
        get
        {
            // Built on the first read and then cached, so every binding that reads the property
            // gets the same command instance.
            return _compileLogsCommand ??= new DebouncedDelegateCommand(CompileLogs);
        }
    }


    public DebouncedDelegateCommand SendFeedbackCommand
    {
        get
        {
            // Built lazily and cached in the same way as CompileLogsCommand.
            return _sendFeedbackCommand ??= new DebouncedDelegateCommand(SendFeedback);
        }
    }

    public string SoftwareVersion
    {
        get => _softwareVersion;
        set => SetProperty(ref _softwareVersion, value);
    }

    /// <summary>
    /// Runs as async void because it is a command handler; errors from writing and zipping are
    /// caught below and shown through the dialog service instead of being thrown to the command.
    /// </summary>
    private async void CompileLogs()
    {
        // The suggested name carries a local-time stamp in yyyyMMdd_HHmm form, so archives made in
        // different minutes get different default names.
        var defaultFilename = $"Gen7DivingLogs_{DateTime.Now:yyyyMMdd_HHmm}.zip";
        var fileType = new FileType("ZIP Files", ".zip");
        var fdr = _fileDialogService.ShowSaveFileDialog(Application.Current.MainWindow, [fileType], fileType,
            defaultFilename);

        // Cancelling the save dialog ends the command before any temporary file is created.
        if (!fdr.IsValid)
        {
            return;
        }

        // Uses a fixed name in the user's temp folder; the finally block deletes it once it has
        // been copied into the archive.
        var eventDataPath = Path.Combine(Path.GetTempPath(), "WindowsEvents.xml");

        try
        {
            // Write event log to a file, temporarily.
            await using (var outputFile = new StreamWriter(eventDataPath))
            {
                // XPath filter on the Application log that keeps only events from the .NET Runtime
                // provider at level 1 or 2, the critical and error levels.
                const string query = "*[System/Provider/@Name=\".NET Runtime\" and (System/Level=1 or System/Level=2)]";
                var eventsQuery = new System.Diagnostics.Eventing.Reader.EventLogQuery("Application",
                    System.Diagnostics.Eventing.Reader.PathType.LogName, query);

                try
                {
                    var logReader = new System.Diagnostics.Eventing.Reader.EventLogReader(eventsQuery);
                    var currentEvent = logReader.ReadEvent();

                    while (currentEvent != null)
                    {
                        // Keeps only events created within the last 30 days of local time; older
                        // events are still read but skipped.
                        if (currentEvent.TimeCreated > DateTime.Now.Subtract(TimeSpan.FromDays(30)))
                        {
                            await outputFile.WriteLineAsync(currentEvent.ToXml());
                        }

                        currentEvent = logReader.ReadEvent();
                    }
                }
                catch (System.Diagnostics.Eventing.Reader.EventLogNotFoundException)
                {
                    // A missing log is not fatal: the temp file stays, possibly empty, so the
                    // archive still gets its WindowsEvents.xml entry.
                    Console.WriteLine("Error while reading the event logs");
                }
            }

            // Reached only after the writer above is disposed, so the temp file is flushed and
            // closed before it is reopened; FileMode.Create overwrites an existing file at the
            // chosen path.
            await using (var fileStream = new FileStream(fdr.FileName, FileMode.Create))
            {
                using (var archive = new ZipArchive(fileStream, ZipArchiveMode.Create))
                {
                    // Walks the data directory and all its subfolders; if the directory is
                    // missing, the enumeration throws and control lands in the catch below.
                    foreach (var file in Directory.EnumerateFiles(ApplicationConstants.ProgramDataDirectory, "*.*",
                                 SearchOption.AllDirectories))
                    {
                        if (File.Exists(file))
                        {
                            // Entry names are relative to the data directory and use forward
                            // slashes, which keeps subfolders in the archive; for example
                            // Logs\app.log becomes Logs/app.log.
                            var relativePath = Path.GetRelativePath(ApplicationConstants.ProgramDataDirectory,
                                    file)
                                .Replace(Path.DirectorySeparatorChar, '/');
                            var entry = archive.CreateEntry(relativePath, CompressionLevel.SmallestSize);
                            // FileShare.ReadWrite lets files that are still open for writing
                            // elsewhere, such as active logs, be copied.
                            await using var sourceStream = new FileStream(file, FileMode.Open, FileAccess.Read,
                                FileShare.ReadWrite);
                            await using var entryStream = entry.Open();
                            await sourceStream.CopyToAsync(entryStream);
                        }
                    }

                    // Added after all data files, under the same name as the temp file.
                    var eventData = archive.CreateEntry("WindowsEvents.xml", CompressionLevel.SmallestSize);
                    await using (var evtSourceStream = new FileStream(eventDataPath, FileMode.Open, FileAccess.Read,
                                     FileShare.ReadWrite))
                    {
                        await using (var evtEntryStream = eventData.Open())
                        {
                            await evtSourceStream.CopyToAsync(evtEntryStream);
                        }
                    }
                }

                await _dialogService.ShowMessageAsync(
                    $"Log archive {Path.GetFileName(fdr.FileName)} has been saved to\n" +
                    $"{Path.GetDirectoryName(fdr.FileName)}.\n\n" +
                    $"This file can be emailed to Fabrikam Customer Support.");
            }
        }
        catch (Exception e)
        {
            _ = e;
            // Any failure ends up here, including a denied write to the chosen path, and gets one
            // generic message.
            await _dialogService.ShowErrorAsync(
                "Unable to save log archive. Did you select a folder that is read-only?");
        }
        finally
        {
            // Runs on success and on failure alike.
            File.Delete(eventDataPath);
        }
    }

    private void SendFeedback()
    {
        // The callback receives the feedback dialog's view model.
        _dialogService.ShowDialogFromViewModel(new FeedbackViewModel(), SendFeedbackCallback, false);
    }

    private void SendFeedbackCallback(FeedbackViewModel obj)
    {
        // A dialog closed without confirming submits nothing.
        if (obj.Confirmed)
        {
            // Sent as an Info-level log whose source is the App type's full name, tagged with the
            // email address and name the user entered.
            ExceptionlessClient.Default.CreateLog(typeof(App).FullName, obj.Message, LogLevel.Info)
                .SetUserIdentity(obj.EmailAddress, obj.Name).Submit();
        }
    }
}
