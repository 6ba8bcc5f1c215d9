// Stand-in for NetSparkleUpdater (not served): SparkleUpdater with the members the diving program
// derives from and calls. It has no appcast download, signature check or update UI, so a check for
// updates reports that none could be determined; installing runs the installer command the
// subclass builds.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using NetSparkleUpdater.Enums;
using NetSparkleUpdater.Interfaces;

namespace NetSparkleUpdater
{
    /// <summary>Return false to stop the installer from starting.</summary>
    public delegate bool BeforeBeginInstallerProcess(Process installerProcess, string downloadFilePath);

    public delegate void InstallUpdateFailure(InstallUpdateFailureReason reason, string downloadFilePath);

    public delegate void CloseApplication();

    /// <summary>The result of an update check.</summary>
    public class UpdateInfo
    {
        public UpdateInfo(UpdateStatus status)
        {
            Status = status;
        }

        public UpdateStatus Status { get; set; }
    }

    public class SparkleUpdater : IDisposable
    {
        /// <summary>The installer started by RunDownloadedInstaller.</summary>
        protected Process _installerProcess;

        public SparkleUpdater(string appcastUrl, ISignatureVerifier signatureVerifier)
            : this(appcastUrl, signatureVerifier, null)
        {
        }

        public SparkleUpdater(string appcastUrl, ISignatureVerifier signatureVerifier, string referenceAssembly)
            : this(appcastUrl, signatureVerifier, referenceAssembly, null)
        {
        }

        public SparkleUpdater(string appcastUrl, ISignatureVerifier signatureVerifier, string referenceAssembly, IUIFactory factory)
        {
            AppCastUrl = appcastUrl;
            SignatureVerifier = signatureVerifier;
            ReferenceAssembly = referenceAssembly;
            UIFactory = factory;
        }

        public string AppCastUrl { get; }

        public string CustomInstallerArguments { get; set; } = string.Empty;

        public ILogger LogWriter { get; set; }

        /// <summary>The id of this process, which the installer script waits to end.</summary>
        public string ProcessIDToKillBeforeInstallerRuns => Environment.ProcessId.ToString();

        public string ReferenceAssembly { get; }

        public bool RelaunchAfterUpdate { get; set; }

        public string RelaunchAfterUpdateCommandPrefix { get; set; }

        public string RelaunchAfterUpdateCommandSuffix { get; set; }

        public string RestartExecutableName => Path.GetFileName(Environment.ProcessPath);

        public string RestartExecutablePath => Path.GetDirectoryName(Environment.ProcessPath);

        public bool ShouldKillParentProcessWhenStartingInstaller { get; set; } = true;

        public ISignatureVerifier SignatureVerifier { get; }

        public IUIFactory UIFactory { get; set; }

        /// <summary>Raised to close the application before the installer runs.</summary>
        public event CloseApplication CloseApplication;

        /// <summary>
        /// Reports CouldNotDetermine: this stand-in cannot read an appcast.
        /// </summary>
        public Task<UpdateInfo> CheckForUpdatesQuietly()
        {
            LogWriter?.PrintMessage("Checking for updates at {0}: no update engine, nothing found", AppCastUrl);
            return Task.FromResult(new UpdateInfo(UpdateStatus.CouldNotDetermine));
        }

        /// <summary>Same as CheckForUpdatesQuietly; there is no update window to show.</summary>
        public Task<UpdateInfo> CheckForUpdatesAtUserRequest() => CheckForUpdatesQuietly();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _installerProcess?.Dispose();
            }
        }

        protected bool DoExtensionsMatch(string extension, string otherExtension) =>
            string.Equals(extension, otherExtension, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// The command that runs an installer: an .exe directly, an .msi or .msp through msiexec.
        /// Any other file is not an installer (InvalidDataException).
        /// </summary>
        protected virtual string GetInstallerCommand(string downloadFilePath)
        {
            var extension = Path.GetExtension(downloadFilePath);
            if (DoExtensionsMatch(extension, ".exe"))
            {
                return "\"" + downloadFilePath + "\"";
            }

            if (DoExtensionsMatch(extension, ".msi"))
            {
                return "msiexec /i \"" + downloadFilePath + "\"";
            }

            if (DoExtensionsMatch(extension, ".msp"))
            {
                return "msiexec /p \"" + downloadFilePath + "\"";
            }

            throw new InvalidDataException("Unknown installer format");
        }

        /// <summary>Closes the application: through CloseApplication when handled, else by exiting.</summary>
        protected virtual Task QuitApplication()
        {
            if (CloseApplication != null)
            {
                CloseApplication.Invoke();
            }
            else
            {
                Environment.Exit(0);
            }

            return Task.CompletedTask;
        }

        /// <summary>Starts the installer command for the downloaded file.</summary>
        protected virtual Task RunDownloadedInstaller(string downloadFilePath)
        {
            _installerProcess = Process.Start(new ProcessStartInfo("cmd.exe", "/c " + GetInstallerCommand(downloadFilePath)) { UseShellExecute = false, CreateNoWindow = true });
            return Task.CompletedTask;
        }
    }
}

namespace NetSparkleUpdater.Enums
{
    public enum InstallUpdateFailureReason
    {
        CouldNotFindInstaller,
        InvalidSignature,
        InstallerInvalidData,
        InstallerCanceledByUser
    }

    public enum UpdateStatus
    {
        UpdateAvailable,
        UpdateNotAvailable,
        UserSkipped,
        CouldNotDetermine
    }
}

namespace NetSparkleUpdater.Interfaces
{
    /// <summary>Where the updater writes its log lines.</summary>
    public interface ILogger
    {
        void PrintMessage(string message, params object[] arguments);
    }

    /// <summary>Checks the signature of downloaded files.</summary>
    public interface ISignatureVerifier
    {
    }

    /// <summary>The updater's user interface.</summary>
    public interface IUIFactory
    {
        void ShowUnknownInstallerFormatMessage(string downloadFileName);
    }
}
