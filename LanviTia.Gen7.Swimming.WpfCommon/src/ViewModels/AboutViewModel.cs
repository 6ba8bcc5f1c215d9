/*
 * Backs an About dialog: it shows client and server versions, hardware firmware versions and
 * embedded library licenses, and offers commands to gather logs, send feedback and switch detailed
 * timer logging. Server and hardware data come from the current timer connection, which is fetched
 * again on each TimerClient access, and results are pushed onto bound properties through
 * _execute.OnUIThread. Gathering logs builds a client zip on a background task while the server
 * log downloads, then packs both into one zip on the desktop. ShowPleaseWait and CanClose block
 * the other commands and closing the dialog during that work. The constructor only stores
 * dependencies and subscribes to server log level changes, so callers must run the Load methods to
 * fill the view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.ClientShared;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;
using LanviTia.Gen7.Swimming.WpfCommon.Helpers;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Exceptionless;
using FirmwareUpdateTypes = LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels
{
	public sealed class AboutViewModel : ConfirmationViewModelBindableBase, IDisposable
	{
		#region Dispose
		/// <summary>
		/// Calls Dispose(true) and suppresses the finalizer, so the finalizer's Dispose(false) runs
		/// only when Dispose was never called.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		private readonly IDialogService _dialogService;
		private readonly IEventAggregator _eventAggregator;
		private readonly Microsoft.Extensions.Logging.ILogger<AboutViewModel> _logger;
		private readonly IExecute _execute;
		private readonly ITimerClientManager _timerClientManager;
		private readonly HttpClient _httpClient;

		#region Private Fields

		private BackplaneType _backplaneType;
		private Version _backplaneVersion;
		private DelegateCommand? _cancelGatherLogsCommand;
		private ObservableCollection<LoadedAssemblyInfo>? _clientAssemblies;
		private string _clientSoftwareVersion;
		private SemanticVersion _clientSoftwareSemanticVersion;
		private string _eulaText;
		/// <summary>
		/// Created fresh for each GatherLogs run and set back to null in its finally block, so a
		/// non-null value means a gather is in progress and is what enables the cancel command.
		/// </summary>
		private CancellationTokenSource? _gatherLogsCancellationTokenSource;
		private DebouncedDelegateCommand? _gatherLogsCommand;
		private bool _isDetailedTimerLoggingEnabled;
		private ObservableCollection<LibraryLicenseViewModel>? _licenses;
		private DebouncedDelegateCommand? _openLicensingWindowCommand;
		private string _privacyText;
		private long _progressMax;
		private string _progressText;
		private long _progressValue;
		private DebouncedDelegateCommand? _sendFeedbackCommand;
		private string? _serialNumber;
		private string _serverAddress;
		private ObservableCollection<LoadedAssemblyInfo>? _serverAssemblies;
		private PlatformType _serverPlatform;
		private Version _serverSoftareVersion;
		private SemanticVersion _serverSoftwareSemanticVersion;
		private bool _showPleaseWait;
		private bool _showProdDataButton;
		private DebouncedDelegateCommand? _startWirelessTestCommand;
		private DebouncedDelegateCommand? _testExceptionCommand;
		private Version _timerChipFirmwareVersion;
		private DelegateCommand<bool?>? _toggleDetailedTimerLoggingCommand;
		#endregion

		#region Public Properties

		public BackplaneType BackplaneType
		{
			get => _backplaneType;
			set => SetProperty(ref _backplaneType, value);
		}

		public Version BackplaneVersion
		{
			get => _backplaneVersion;
			set => SetProperty(ref _backplaneVersion, value);
		}

		/// <summary>
		/// Observing ProgressText makes the command re-check CanCancelGatherLogs each time
		/// GatherLogs moves to a new phase and changes the text.
		/// </summary>
		public DelegateCommand CancelGatherLogsCommand => _cancelGatherLogsCommand ??= new DelegateCommand(CancelGatherLogs, CanCancelGatherLogs)
				.ObservesProperty(() => ProgressText);

		public ObservableCollection<LoadedAssemblyInfo>? ClientAssemblies
		{
			get => _clientAssemblies;
			set => SetProperty(ref _clientAssemblies, value);
		}

		public SemanticVersion ClientSoftwareSemanticVersion
		{
			get => _clientSoftwareSemanticVersion;
			set => SetProperty(ref _clientSoftwareSemanticVersion, value);
		}

		public string ClientSoftwareVersion
		{
			get => _clientSoftwareVersion;
			set => SetProperty(ref _clientSoftwareVersion, value);
		}

		public string EulaText
		{
			get => _eulaText;
			set => SetProperty(ref _eulaText, value);
		}

		/// <summary>
		/// Observing ShowPleaseWait disables the command while a gather is running, so two runs
		/// cannot share the cancellation source or temp folder.
		/// </summary>
		public DebouncedDelegateCommand GatherLogsCommand => _gatherLogsCommand
				??= new DebouncedDelegateCommand(GatherLogs, CanGatherLogs)
						.ObservesProperty(() => ShowPleaseWait);

		/// <summary>
		/// Used only as the starting ProgressMax; the download progress callback replaces it with
		/// the real total once reports arrive.
		/// </summary>
		public static int GatherLogsWaitTime => 180;//60 * 3

		public bool IsDetailedTimerLoggingEnabled
		{
			get => _isDetailedTimerLoggingEnabled;
			set => SetProperty(ref _isDetailedTimerLoggingEnabled, value);
		}

		/// <summary>
		/// Null until LoadLicenses runs; the null-forgiving operators only silence the nullable
		/// warning.
		/// </summary>
		public ObservableCollection<LibraryLicenseViewModel> Licenses
		{
			get => _licenses!;
			set => SetProperty(ref _licenses!, value);
		}

		public DebouncedDelegateCommand OpenLicensingWindowCommand => _openLicensingWindowCommand ??= new DebouncedDelegateCommand(OpenLicensingWindow);

		public string PrivacyText
		{
			get => _privacyText;
			set => SetProperty(ref _privacyText, value);
		}

		public long ProgressMax
		{
			get => _progressMax;
			set => SetProperty(ref _progressMax, value);
		}

		public string? ProgressText
		{
			get => _progressText;
			set => SetProperty(ref _progressText, value);
		}

		public long ProgressValue
		{
			get => _progressValue;
			set => SetProperty(ref _progressValue, value);
		}

		public DebouncedDelegateCommand SendFeedbackCommand => _sendFeedbackCommand ??= new DebouncedDelegateCommand(SendFeedback, CanSendFeedback)
			.ObservesProperty(() => ShowPleaseWait);

		/// <summary>
		/// Filled by LoadServerInfo as the localized label, a space, then the server's serial
		/// number.
		/// </summary>
		public string SerialNumber
		{
			get => _serialNumber!;
			set => SetProperty(ref _serialNumber, value);
		}

		public string ServerAddress
		{
			get => _serverAddress;
			set => SetProperty(ref _serverAddress, value);
		}

		public ObservableCollection<LoadedAssemblyInfo>? ServerAssemblies
		{
			get => _serverAssemblies;
			set => SetProperty(ref _serverAssemblies, value);
		}

		public PlatformType ServerPlatform
		{
			get => _serverPlatform;
			set => SetProperty(ref _serverPlatform, value);
		}

		public Version ServerSoftareVersion
		{
			get => _serverSoftareVersion;
			set => SetProperty(ref _serverSoftareVersion, value);
		}

		public SemanticVersion? ServerSoftwareSemanticVersion
		{
			get => _serverSoftwareSemanticVersion;
			set => SetProperty(ref _serverSoftwareSemanticVersion, value);
		}

		public bool ShowPleaseWait
		{
			get => _showPleaseWait;
			set => SetProperty(ref _showPleaseWait, value);
		}

		public bool ShowProdDataButton
		{
			get => _showProdDataButton;
			set => SetProperty(ref _showProdDataButton, value);
		}

		public Version TimerChipFirmwareVersion
		{
			get => _timerChipFirmwareVersion;
			set => SetProperty(ref _timerChipFirmwareVersion, value);
		}

		/// <summary>
		/// Asks the manager for the current connection on each access and may return null when none
		/// exists, so a method that checked it at the start can still see a different value later.
		/// </summary>
		private ISwimmingTimerClient? TimerClient => _timerClientManager.GetCurrentConnection<ISwimmingTimerClient>();

		public DelegateCommand<bool?> ToggleDetailedTimerLoggingCommand
			=> _toggleDetailedTimerLoggingCommand ??= new DelegateCommand<bool?>(
				ToggleDetailedTimerLogging);
		#endregion

		#region Constructors

		public AboutViewModel(IEventAggregator eventAggregator, IExecute execute, ITimerClientManager clientManager, IDialogService dialogService, HttpClient httpClient,
			Microsoft.Extensions.Logging.ILogger<AboutViewModel> logger
			)
		{
			_eventAggregator = eventAggregator;
			_execute = execute;
			_dialogService = dialogService;
			_httpClient = httpClient;
			_timerClientManager = clientManager;
			_logger = logger;
			// Falls back to an empty string when the resource lookup yields null.
			Title = Common.Properties.Resources.ApplicationTitle ?? "";

			// Subscribing with ThreadOption.UIThread lets the handler set a bound property without
			// marshalling.
			_eventAggregator.GetEvent<ServerLogLevelChangedEvent>()
				.Subscribe(OnServerLogLevelChangedEvent, ThreadOption.UIThread);
		}
		#endregion

		#region Command Methods

		/// <summary>
		/// A token from a CancellationTokenSource can always be canceled, so this is true exactly
		/// while a source is stored.
		/// </summary>
		private bool CanCancelGatherLogs() => _gatherLogsCancellationTokenSource?.Token.CanBeCanceled == true;

		private void CancelGatherLogs()
		{
			_gatherLogsCancellationTokenSource?.Cancel();
		}

		private bool CanGatherLogs() => !ShowPleaseWait;

		private bool CanSendFeedback() => !ShowPleaseWait;

		#endregion

		#region Public Methods

		/// <summary>
		/// Create a random password
		/// </summary>
		/// <param name="passwordLength">The length of the password</param>
		/// <returns>The random password</returns>
		private static string CreateRandomPassword(int passwordLength)
		{
			// Lowercase 'l' and uppercase 'I' are left out of the set; GetInt32 picks a uniform
			// index with a cryptographic generator, and its upper bound is exclusive, so every
			// character can be chosen.
			const string allowedChars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ0123456789!@#$%^&*";
			// A length of zero gives an empty string; a negative length makes the array allocation
			// throw.
			var chars = new char[passwordLength];

			for (var i = 0; i < passwordLength; i++)
			{
				chars[i] = allowedChars[System.Security.Cryptography.RandomNumberGenerator.GetInt32(0, allowedChars.Length)];
			}

			return new string(chars);
		}

		/// <summary>
		/// Writes a zip of client-side data: single files, folders copied whole, and folders
		/// filtered by file creation date.
		/// </summary>
		private async Task CreateClientLogZip(string tempClientFilePath, DateTime? startDate, DateTime? endDate)
		{
			var foldersToZipEntireContent = new List<string>
			{
				Path.Combine(SwimmingConstants.ProgramDataDirectory, "ExceptionlessClient"),
			};
			var foldersToZipSomeContent = new List<string>
			{
				Path.Combine(SwimmingConstants.ProgramDataDirectory, "ClientLogs")
			};
			var filesToZip = new List<string>
			{
				Path.Combine(SwimmingConstants.ProgramDataDirectory, "ClientSettings.db")
			};

			//Include all log files if they didn't specify dates
			if (startDate == null || endDate == null)
			{
				foldersToZipEntireContent.AddRange(foldersToZipSomeContent);
				foldersToZipSomeContent.Clear();
			}

			// FileMode.Create overwrites an existing file; the archive is declared after the
			// stream, so it is disposed first and writes its central directory before the file
			// closes.
			await using var zipStream = new FileStream(tempClientFilePath, FileMode.Create);
			using var zip = new ZipArchive(zipStream, ZipArchiveMode.Create);

			//Zip all files
			foreach (var filePath in filesToZip)
			{
				if (!File.Exists(filePath))
					continue;

				// Entry names are relative to ProgramDataDirectory with forward slashes, so the
				// zip keeps the folder layout, for example ClientLogs/sub/file.log.
				var relativePath = Path.GetRelativePath(SwimmingConstants.ProgramDataDirectory, filePath).Replace(Path.DirectorySeparatorChar, '/');
				var entry = zip.CreateEntry(relativePath);
				// FileShare.ReadWrite allows reading files another writer still holds open, such
				// as the settings database.
				await using var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				await using var entryStream = entry.Open();
				await fileStream.CopyToAsync(entryStream);
			}

			_logger.LogInformationWithCallerName("\tAdding entire folders...");

			//zip folders we want the entire content of folder to be zipped
			foreach (var folderPath in foldersToZipEntireContent)
			{
				if (!Directory.Exists(folderPath))
					continue;
				var directoryInfo = new DirectoryInfo(folderPath);
				foreach (var file in directoryInfo.GetFiles("*.*", SearchOption.AllDirectories))
				{
					var relativePath = Path.GetRelativePath(SwimmingConstants.ProgramDataDirectory, file.FullName).Replace(Path.DirectorySeparatorChar, '/');
					var entry = zip.CreateEntry(relativePath);
					await using var fileStream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					await using var entryStream = entry.Open();
					await fileStream.CopyToAsync(entryStream);
				}
			}

			_logger.LogInformationWithCallerName("\tAdding filtered folders...");

			//zip folders we want a filtered view of
			foreach (var folderPath in foldersToZipSomeContent)
			{
				if (!Directory.Exists(folderPath))
					continue;
				var directoryInfo = new DirectoryInfo(folderPath);
				// startDate.Value cannot be null here, because this list is emptied when either
				// date is null. The upper bound is endDate plus one day, so the end date counts in
				// full: from start 1 March to end 3 March, files created from 1 March 00:00 up to,
				// but not including, 4 March 00:00 are taken.
				foreach (var file in directoryInfo.GetFiles("*.*", SearchOption.AllDirectories)
					.Where(f => f.CreationTime >= startDate.Value && f.CreationTime < endDate?.AddDays(1)))
				{
					var relativePath = Path.GetRelativePath(SwimmingConstants.ProgramDataDirectory, file.FullName).Replace(Path.DirectorySeparatorChar, '/');
					var entry = zip.CreateEntry(relativePath);
					await using var fileStream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					await using var entryStream = entry.Open();
					await fileStream.CopyToAsync(entryStream);
				}
			}
		}

		/// <summary>
		/// Runs from the command as async void, so every failure has to be caught inside; returns
		/// at once when there is no timer connection.
		/// </summary>
		private async void GatherLogs()
		{
			if (TimerClient == null) return;

			var vm = new GatherLogsViewModel();
			await _dialogService.ShowDialogFromViewModelAsync(vm).ConfigureAwait(true);
			if (!vm.Confirmed)
				return;
			// Clearing both dates makes the server request and the client zip both take every log.
			if (vm.GatherAllLogs)
			{
				vm.StartDate = null;
				vm.EndDate = null;
			}
			_gatherLogsCancellationTokenSource = new CancellationTokenSource();
			var ct = _gatherLogsCancellationTokenSource.Token;

			// The name carries a two-digit year, month, day, then hour and minute, so two runs in
			// the same minute share a name and the later one replaces the earlier file.
			var logFileName = $"Gen7Logs_{DateTime.Now:yyMMdd_HHmm}.zip";
			// Blocks closing the dialog until the finally block sets CanClose back;
			// RaiseCanExecuteChanged makes the OK button notice the change.
			CanClose = false;
			OkCommand.RaiseCanExecuteChanged();
			ShowPleaseWait = true;
			ProgressText = Common.Properties.Resources.Zipping;
			ProgressMax = GatherLogsWaitTime;
			ProgressValue = 0;
			// Both intermediate zips go into a per-minute folder under gen7_logs;
			// CreateFromDirectory with includeBaseDirectory false then places serverLog.zip and
			// clientLog.zip at the root of the final zip.
			var tempPathParent = Path.Combine(Path.GetTempPath(), "gen7_logs");
			var tempPath = Path.Combine(tempPathParent, DateTime.Now.ToString("yyyyMMddHHmm"));
			var tempServerFilePath = Path.Combine(tempPath, "serverLog.zip");
			var tempClientFilePath = Path.Combine(tempPath, "clientLog.zip");
			Task? clientZipTask = null;
			try
			{
				Directory.CreateDirectory(tempPath);

				// The client zip is built in parallel with the server download. The token only
				// stops the task from starting if cancellation has already happened, because
				// CreateClientLogZip does not take it.
				clientZipTask = Task.Run(() => CreateClientLogZip(tempClientFilePath, vm.StartDate, vm.EndDate), ct);

				await using var destinationStream = new MemoryStream();
				// Awaited with the chosen date range before the download starts.
				await TimerClient.GetLatestLogAsync(vm.StartDate, vm.EndDate).ConfigureAwait(true);
				// Progress captures the current synchronization context when it is built; after
				// ConfigureAwait(true) that is the caller's context, so the reports that set
				// ProgressMax and ProgressValue are posted back to it.
				var progress = new Progress<(long current, long total)>(tuple =>
				{
					var (current, total) = tuple;
					ProgressMax = total;
					ProgressValue = current;
				});
				ProgressText = Common.Properties.Resources.Downloading;
				await TimerClient.DownloadLatestLog(progress, destinationStream, ct).ConfigureAwait(true);
				// An empty download only shows a message; an empty serverLog.zip is still written
				// and the run goes on.
				if (destinationStream.Length == 0)
				{
					await _execute.OnUIThreadAsync(() => _dialogService.ShowMessageAsync("No log data received"))
							.ConfigureAwait(true);
				}
				await using (var fileStream = File.Create(tempServerFilePath))
				{
					// The download leaves the position at the end, so it is rewound before
					// copying.
					destinationStream.Position = 0;
					await destinationStream.CopyToAsync(fileStream, ct).ConfigureAwait(true);
				}
				// clientLog.zip must be complete and closed before the folder is zipped.
				await clientZipTask;
				ProgressText = Common.Properties.Resources.DownloadComplete;

				var destinationPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), logFileName);
				// CreateFromDirectory throws if the destination already exists, so an earlier file
				// with the same name is removed first.
				if (File.Exists(destinationPath))
					File.Delete(destinationPath);
				ZipFile.CreateFromDirectory(tempPath, destinationPath, CompressionLevel.Optimal, false);
				// Removes the whole gen7_logs parent, including folders left by earlier runs, not
				// only this run's folder.
				Directory.Delete(tempPathParent, true);

				await _execute.OnUIThreadAsync(() => _dialogService.ShowMessageAsync("Log File " + logFileName + " saved to Desktop!"));
			}
			catch (OperationCanceledException)
			{
				ProgressText = Common.Properties.Resources.Canceled;
			}
			catch (System.Exception error)
			{
				_logger.LogErrorWithCallerName(error);
				await _execute.OnUIThreadAsync(() => _dialogService.ShowMessageAsync("Failed to save Log File " + logFileName + " saved to Desktop!"));
			}
			finally
			{
				// The client zip must be closed before its folder can be deleted.
				if (clientZipTask != null)
				{
					// Awaiting a task that already finished returns at once; a failure is logged
					// and not rethrown, so the cleanup below still runs.
					try
					{
						await clientZipTask;
					}
					catch (System.Exception error)
					{
						_logger.LogErrorWithCallerName(error);
					}
				}
				// On success the parent was already deleted, so this only matters after a failure
				// or cancellation.
				if (Directory.Exists(tempPath))
					Directory.Delete(tempPath, true);
				ShowPleaseWait = false;
				CanClose = true;
				OkCommand.RaiseCanExecuteChanged();
				// Clearing the source makes CanCancelGatherLogs false, and the cancel command
				// picks this up on the next ProgressText change.
				_gatherLogsCancellationTokenSource = null;
			}
		}

		/// <summary>
		/// Sorts each version entry by product type and parses its version string with new Version,
		/// which throws on a malformed string; a later entry of the same kind overwrites an earlier
		/// one. The loop runs inside the UI-thread callback.
		/// </summary>
		private void HardwareVersions(IEnumerable<HardwareVersionInfo>? versionInfos)
		{
			if (versionInfos == null)
				return;
			_execute.OnUIThread(() =>
			{
				foreach (var versionInfo in versionInfos)
				{
					switch (versionInfo.ProductType)
					{
						case FirmwareUpdateTypes.ProductTypeGen7.TimerChip:
							{
								TimerChipFirmwareVersion = new Version(versionInfo.Version);
								break;
							}
						// The relational pattern covers the whole inclusive range of backplane
						// product types; within it only a Series3 device id sets BackplaneVersion,
						// and the other listed ids are matched and ignored.
						case >= FirmwareUpdateTypes.ProductTypeGen7.BackplaneCpu and <= FirmwareUpdateTypes.ProductTypeGen7.BackplaneFpga3:
						{
							switch (versionInfo.DeviceId)
							{
								case (int)BackplaneType.Series3:
									BackplaneVersion = new Version(versionInfo.Version);
									break;
								case (int)BackplaneType.Series2E:
									break;
								case (int)BackplaneType.Series2:
									break;
								case (int)BackplaneType.Series3E:
									break;
								case (int)BackplaneType.Vertical:
									break;
							}
							break;
						}
							
					}
				}
			});
		}

		public Task Initialize() => Task.CompletedTask;


		/// <summary>
		/// The LINQ query is deferred, so the assembly and FileVersionInfo calls run when the
		/// ObservableCollection constructor enumerates it inside the UI-thread callback, not on the
		/// Task.Run thread. Dynamic assemblies are skipped because they have no file location to
		/// read.
		/// </summary>
		public Task LoadClientAssemblies() => Task.Run(() =>
		{
			var assemblyNames = AppDomain.CurrentDomain
				.GetAssemblies()
				.Where(a => !a.IsDynamic)
				.Select(a =>
				{
					var assemblyName = a.GetName();
					var name = assemblyName.Name;
					var version = assemblyName.Version;
					var fileVersions = System.Diagnostics.FileVersionInfo.GetVersionInfo(a.Location).FileVersion;
					return new LoadedAssemblyInfo(fileVersions, name, version);
				});
			_execute.OnUIThread(() => ClientAssemblies = new ObservableCollection<LoadedAssemblyInfo>(assemblyNames));
		});

		/// <summary>
		/// The backplane type comes from the cached ServerInfo at once, while the firmware versions
		/// need a server call.
		/// </summary>
		public async void LoadHardwareInfo()
		{
			if (TimerClient == null)
				return;
			OnBackplaneType(TimerClient.ServerInfo.BackplaneType);

			var hwInfos = await TimerClient.GetHardwareVersionsAsync();
			HardwareVersions(hwInfos);
		}

		/// <summary>
		/// A new collection is assigned first, so calling this again rebuilds the list instead of
		/// adding duplicates.
		/// </summary>
		public void LoadLicenses()
		{
			Licenses = new ObservableCollection<LibraryLicenseViewModel>();
			var assembly = Assembly.GetAssembly(typeof(AboutViewModel));
			var names = assembly!.GetManifestResourceNames();
			var dict = new Dictionary<string, Stream>();
			// Takes every manifest resource whose name contains "Licenses".
			foreach (var name in names.Where(n => n.Contains("Licenses")))
			{
				dict.Add(name, assembly.GetManifestResourceStream(name)!);
			}
			foreach (var embeddedResource in dict)
			{
				using var reader = new StreamReader(embeddedResource.Value ?? throw new InvalidOperationException());
				var text = reader.ReadToEnd();
				// The first line of each resource is the library name and the rest is the license
				// text. A resource with no newline makes IndexOf return -1, and the range slice
				// then throws.
				var library = text[..text.IndexOf(Environment.NewLine, StringComparison.Ordinal)];
				var license = text[(text.IndexOf(Environment.NewLine, StringComparison.Ordinal) + 1)..];
				Licenses.Add(new LibraryLicenseViewModel { LibraryName = library, LicenseText = license });
			}
		}

		/// <summary>
		/// The version, platform and semantic version are set through the UI dispatcher, while
		/// SerialNumber and the logging flag are set on whatever context the await resumes on.
		/// </summary>
		public async void LoadServerInfo()
		{
			if (TimerClient == null)
				return;
			var info = await TimerClient.GetServerInfoAsync();
			OnServerVersion(info.Version);
			OnServerPlatform(info.PlatformType);
			OnServerSemanticVersion(info.SemanticVersion);
			SerialNumber = Common.Properties.Resources.SerialNumber + " " + info.SerialNumber;

			// Only levels below Information, Debug or Trace, count as detailed; a missing level is
			// treated as Information and gives false.
			IsDetailedTimerLoggingEnabled = (TimerClient.ServerInfo.LogLevel ?? LogLevel.Information) < LogLevel.Information;
		}

		private void OnBackplaneType(BackplaneType backplaneType)
		{
			_execute.OnUIThread(() => { BackplaneType = backplaneType; });
		}

		private void OnServerAssemblyVersions(IEnumerable<LoadedAssemblyInfo> assemblyInfos)
		{
			_execute.OnUIThread(() => ServerAssemblies = new ObservableCollection<LoadedAssemblyInfo>(assemblyInfos));
		}

		private void OnServerLogLevelChangedEvent(ServerLogLevelChangedEventInfo obj)
		{
			// The event data is ignored; the flag is read again from the cached ServerInfo, and no
			// connection counts as not detailed.
			IsDetailedTimerLoggingEnabled = (TimerClient?.ServerInfo.LogLevel ?? LogLevel.Information) < LogLevel.Information;
		}

		private void OnServerPlatform(PlatformType platformType)
		{
			_execute.OnUIThread(() => ServerPlatform = platformType);
		}
		private void OnServerSemanticVersion(SemanticVersion? args)
		{
			_execute.OnUIThread(() => ServerSoftwareSemanticVersion = args);
		}

		private void OnServerVersion(Version version)
		{
			_execute.OnUIThread(() => ServerSoftareVersion = version);
		}

		private void OpenLicensingWindow()
		{
			_dialogService.ShowDialogFromViewModel<LicensingViewModel>(ContainerLocator.Current.Resolve<LicensingViewModel>());
		}

		private void SendFeedback()
		{
			_dialogService.ShowDialogFromViewModel<FeedbackViewModel>(new FeedbackViewModel(),
				SendFeedbackCallback);
		}

		/// <summary>
		/// Does nothing unless the dialog was confirmed. Otherwise it builds an Exceptionless log
		/// event from the message, attaches the current session when one is registered, sends it
		/// and then confirms to the user.
		/// </summary>
		private async void SendFeedbackCallback(FeedbackViewModel? obj)
		{
			if (obj?.Confirmed == true)
			{
				var logEvent = ExceptionlessClient.Default.CreateLog(
						System.Reflection.Assembly.GetExecutingAssembly().FullName,
						obj.Message,
						Exceptionless.Logging.LogLevel.Info)
					;
				try
				{
					// Resolves the session registered under the current-session name; if none is
					// registered, the resolution exception below is swallowed and the feedback is
					// sent without session data.
					var session = ContainerLocator.Current.Resolve<Common.DatabaseModels.Session>(ClientConstants.CurrentSession);
					if (session != null)
					{
						// The named properties are left out of the serialized object; the last
						// argument tells Exceptionless whether to ignore serialization errors for
						// that object.
						logEvent.AddObject(session.Settings, "SessionSettings", null,
							new[] { nameof(SessionSpecificSettings.ScoreboardMappings), nameof(SessionSpecificSettings.Session) }, true);
						logEvent.AddObject(session.Events, "Events", null, new[]
						{
							nameof(Common.DatabaseModels.SwimEvent.EventDescriptionAndRound),
							nameof(Common.DatabaseModels.SwimEvent.NumberDescriptionAndRound),
							nameof(Common.DatabaseModels.SwimEvent.AgeGroupString),
							nameof(Common.DatabaseModels.SwimEvent.DescriptionString), nameof(Common.DatabaseModels.SwimEvent.Session),
							nameof(Common.DatabaseModels.SwimEvent.NextSegment), nameof(Common.DatabaseModels.SwimEvent.PreviousSegment),
							nameof(Common.DatabaseModels.SwimEvent.Heats), nameof(Common.DatabaseModels.SwimEvent.RecordTimes)
						}, false);
					}
				}
				catch (ContainerResolutionException)
				{
					//Session isn't available, just let the client submit anyways
				}

				logEvent.SetUserIdentity(obj.EmailAddress, obj.Name);
				logEvent.Submit();
				// Sends the queued event now instead of waiting for the client's background
				// processing.
				await ExceptionlessClient.Default.ProcessQueueAsync().ConfigureAwait(true);

				await _dialogService.ShowMessageAsync("Feedback Submitted. Thank you!");
			}
		}

		/// <summary>
		/// Null is ignored; true asks the server for Debug and false for Information. The checkbox
		/// flag is not set here, but by LoadServerInfo or the log-level-changed event.
		/// </summary>
		private async void ToggleDetailedTimerLogging(bool? enable)
		{
			if (enable == null)
				return;
			var logLevel = enable.Value ? LogLevel.Debug : LogLevel.Information;

			try
			{
				var setTimerLogFileLevelInfo = new SetTimerLogFileLevelInfo(logLevel);
				// With no connection the null-forgiving dereference throws, and the catch below
				// logs it like any other failure.
				await TimerClient!.SetTimerLogLevelAsync(setTimerLogFileLevelInfo);

			}
			catch (Exception e)
			{
				_logger.LogErrorWithCallerName(e);
			}
		}

		private void Dispose(bool isDisposing)
		{
		}

		/// <summary>
		/// Runs only when Dispose was not called, because Dispose suppresses finalization.
		/// </summary>
		~AboutViewModel()
		{
			Dispose(false);
		}
		#endregion

		/// <summary>
		/// Capitalizes each letter that follows a space or a period; the first character keeps its
		/// case because previous starts as '\0', so "foo bar.baz" becomes "foo Bar.Baz".
		/// </summary>
		public string? FixCasing(string? name)
		{
			var newName = new StringBuilder();
			var previous = '\0';
			// ReSharper disable once PossibleNullReferenceException
			foreach (var letter in name)
			{
				newName.Append(previous == ' ' || previous == '.'
					? char.ToUpperInvariant(letter)
					: letter);
				previous = letter;
			}
			return newName.ToString();
		}

		public void CleanUp()
		{
		}
	}
}
