using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using NetSparkleUpdater;
using NetSparkleUpdater.Enums;
using NetSparkleUpdater.Interfaces;

namespace LanviTia.Gen7.Diving.Services;

/// <summary>
/// Custom sparkle updater that unzips the .zip downloaded file, and performs deletion
/// of the temporary folder during the installation process
/// </summary>
internal class ZipSparkleUpdater : SparkleUpdater
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SparkleUpdater"/> class.
    /// </summary>
    /// <param name="appcastUrl">The app cast URL.</param>
    /// <param name="signatureVerifier">The signature verifier to use for signature checking.</param>
    public ZipSparkleUpdater(string appcastUrl, ISignatureVerifier signatureVerifier)
        : base(appcastUrl, signatureVerifier) { }

    /// <summary>
    /// Initializes the SparkleUpdater without app name (uses executable name).
    /// </summary>
    /// <param name="appcastUrl">The app cast URL</param>
    /// <param name="signatureVerifier">The signature verifier to use for signature checking.</param>
    /// <param name="referenceAssembly">The assembly used to determine the name of the app and its version</param>
    public ZipSparkleUpdater(string appcastUrl, ISignatureVerifier signatureVerifier, string referenceAssembly)
        : base(appcastUrl, signatureVerifier, referenceAssembly) { }

    /// <summary>
    /// Initializes the SparkleUpdater with a UI factory
    /// </summary>
    /// <param name="appcastUrl">The app cast URL</param>
    /// <param name="signatureVerifier">The signature verifier to use for signature checking.</param>
    /// <param name="referenceAssembly">The assembly used to determine the name of the app and its version</param>
    /// <param name="factory">The UI factory that determine look and feel of the update process</param>
    public ZipSparkleUpdater(string appcastUrl, ISignatureVerifier signatureVerifier, string referenceAssembly, IUIFactory factory)
        : base(appcastUrl, signatureVerifier, referenceAssembly, factory) { }

    /// <summary>
    /// Runs a downloaded installer
    /// </summary>
    /// <param name="downloadFilePath">Full file path for the sparkle update</param>
    protected override async Task RunDownloadedInstaller(string downloadFilePath)
    {
        LogWriter?.PrintMessage("Running downloaded installer");
            
        string appPath = RestartExecutableName;
        string appPath2 = RestartExecutablePath;

        string tmpDirectory = Path.GetTempPath();
        Guid guid = Guid.NewGuid();
        // The GUID gives each update run its own batch file in the temp folder.
        string batchFilePath = Path.Combine(tmpDirectory, guid.ToString() + ".cmd");
        string downloadedInstallerExtension = ".zip";
        string installerCommand, extraCommands;
        try
        {
            downloadedInstallerExtension = Path.GetExtension(downloadFilePath);

            if (DoExtensionsMatch(downloadedInstallerExtension, ".zip"))
            {
                // The fixed extraction folder is cleared first because ExtractToDirectory throws
                // when a file it would write already exists.
                string myExtractPath = Path.Combine(Path.GetTempPath(), "Gen7UpdateUnzip");
                if (Directory.Exists(myExtractPath))
                    Directory.Delete(myExtractPath, true);

                ZipFile.ExtractToDirectory(downloadFilePath, myExtractPath);

                // Only the first top-level .exe is run. If there is none, exe is null and the
                // command becomes an empty pair of quotes.
                string exe = Directory.GetFiles(myExtractPath, "*.exe", SearchOption.TopDirectoryOnly).FirstOrDefault();

                installerCommand = '"' + exe + '"';
                // Runs in the batch after the installer returns, removing the unpacked files.
                extraCommands = $@"rmdir /s /q ""{myExtractPath}""";
            }
            else
            {
                installerCommand = GetInstallerCommand(downloadFilePath);
                extraCommands = "";
            }
            // Custom arguments are appended in both the zip and non-zip branches.
            if (!string.IsNullOrWhiteSpace(CustomInstallerArguments))
            {
                installerCommand += " " + CustomInstallerArguments;
            }
        }
        catch (InvalidDataException)
        {
            // unknown extension, we cannot proceed
            LogWriter?.PrintMessage("Unknown installer format at {0}", downloadFilePath);
            UIFactory?.ShowUnknownInstallerFormatMessage(downloadFilePath);
            InstallUpdateFailed?.Invoke(InstallUpdateFailureReason.InstallerInvalidData, downloadFilePath);
            return;
        }

        LogWriter?.PrintMessage("Generating batch in {0}", Path.GetFullPath(batchFilePath));

        string processIDToKill = ProcessIDToKillBeforeInstallerRuns;
        string afterUpdateCommandToRun = "";
        if (RelaunchAfterUpdate)
        {
            var relaunchCommand = $@"{RelaunchAfterUpdateCommandPrefix ?? ""}""{appPath}"" {RelaunchAfterUpdateCommandSuffix}";
            LogWriter?.PrintMessage("Planning to relaunch software with the following command: {0} (Prefix: {1}, Executable name: {2}, Suffix: {3})",
                relaunchCommand,
                RelaunchAfterUpdateCommandPrefix ?? "",
                appPath,
                RelaunchAfterUpdateCommandSuffix ?? "");

            // The script changes into the executable's folder first, so the relaunch command can
            // name the executable without a path.
            afterUpdateCommandToRun = $@"
                    cd ""{appPath2}""
                    " + relaunchCommand.Trim();
        }

        using (FileStream stream = new FileStream(batchFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, true))
        using (StreamWriter write = new StreamWriter(stream, new System.Text.UTF8Encoding(false)))
        {
            // Polls once a second until the process id disappears from tasklist. After 89 seconds
            // of waiting, the script exits with code 1 and skips the install. Delayed expansion is
            // needed so !counter! updates inside the loop. The \< \> word anchors stop a PID such
            // as 12 from matching 123.
            string killProcessCommand = ShouldKillParentProcessWhenStartingInstaller ? $@"
                            set /A counter=0                       
                            setlocal ENABLEDELAYEDEXPANSION
                            :loop
                            set /A counter=!counter!+1
                            if !counter! == 90 (
                                exit /b 1
                            )
                            tasklist | findstr ""\<{processIDToKill}\>"" > nul
                            if not errorlevel 1 (
                                timeout /t 1 > nul
                                goto :loop
                            )" : "";

            string data =
            $@"
                        @echo off
                        chcp 65001 > nul
                        {killProcessCommand}
                        :install
                        {installerCommand}
                        :remove unzipped files
                        {extraCommands}  
                        :afterinstall
                        {afterUpdateCommandToRun.Trim()}
                        endlocal";
            await write.WriteAsync(data);
            write.Close();
        }

        LogWriter?.PrintMessage("Going to execute script at path: {0}", batchFilePath);

        bool continueWithInstaller = true;
        _installerProcess = new Process
        {
            StartInfo = { FileName = batchFilePath, WindowStyle = ProcessWindowStyle.Hidden, UseShellExecute = false, CreateNoWindow = true }
        };
            
        // With no handler attached, the installer starts. Only an explicit false cancels it.
        if (InstallerProcessAboutToStart?.Invoke(_installerProcess, downloadFilePath) ?? true) //not canceled, continue
        {
            LogWriter?.PrintMessage("Starting the installer process at {0}", batchFilePath);
            _installerProcess.Start();
        }
        else
        {
            LogWriter?.PrintMessage("Starting installer was canceled by user via InstallerProcessAboutToStart");
            continueWithInstaller = false;
            InstallUpdateFailed?.Invoke(InstallUpdateFailureReason.InstallerCanceledByUser, downloadFilePath);
        }
        if (continueWithInstaller && ShouldKillParentProcessWhenStartingInstaller)
        {
            // The application quits only after the script has started, so the script's wait loop
            // can see this process exit.
            await QuitApplication();
        }
    }

    /// <summary>
    /// Event that's triggered when the installer process is about to start.
    /// If false is returned, the starting of the installer and the quit procedure are canceled
    /// </summary>
    public event BeforeBeginInstallerProcess InstallerProcessAboutToStart;

    /// <summary>
    /// Triggered when `RunDownloadedInstaller` fails
    /// throws InstallUpdateFailureReason and the file path for the install file
    /// </summary>
    public event InstallUpdateFailure InstallUpdateFailed;
}
