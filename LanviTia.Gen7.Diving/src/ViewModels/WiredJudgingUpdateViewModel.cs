/*
 * Scans the wired judging hardware for devices, shows them sorted by system and judge number, and
 * sends firmware to a selected group one device at a time. The constructor subscribes to the
 * judges control's discovery events, finds the newest firmware packages on disk and starts a scan,
 * and each discovered device is merged by serial number into ConnectedDevices on the UI thread.
 * Update checks a package, decrypts it into a temporary folder and hands it to ContinueUpgrade,
 * which numbers the selected devices by slot and notifies slot 1. Each DeviceDone then notifies
 * the next slot, while a one-second timer fails a device that sends no KeepAlive for ten ticks. Ok
 * and Cancel cancel pending scan delays, unhook discovery events and put the hub back in normal
 * mode.
 */
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Xml.Linq;
using LanviTia.CommonData.BaseClasses;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.SharedData;
using LanviTia.JudgesControlData;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Ioc;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Data;
using LanviTia.WpfHelpers.Data;
using LanviTia.WpfHelpers.Data.Commands;
using LanviTia.WpfHelpers.BaseClasses;
using LanviTia.WpfHelpers.Services;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Properties;
using IExecute = LanviTia.WpfHelpers.Data.IExecute;

namespace LanviTia.Gen7.Diving.ViewModels
{
	public sealed class WiredJudgingUpdateViewModel : ConfirmationViewModelBase, IDisposable
	{
		/// <summary>
		/// Takes the version from a package name made of two word characters, a dash, four digits,
		/// an underscore and a three-part version whose last part has one or two digits; for
		/// example "JT-5910_2.1.13.fwp" gives "2.1.13".
		/// </summary>
		public static Regex firmwareFileVersionRegex = new Regex(@"\w\w-\d\d\d\d_(?<Version>\d\.\d\.\d\d?)\.fwp", RegexOptions.Compiled | RegexOptions.CultureInvariant);
		/// <summary>
		/// Counted in one-second timer ticks, so a device that stays silent for about ten seconds
		/// is failed.
		/// </summary>
		private const int TimeoutValue = 10;
		private readonly IContainerProvider _containerProvider;
		private readonly IDialogService _dialogService;
		private readonly IExecute _execute;
		private readonly IFileDialogService _fileDialogService;
		private readonly IJudgesControl _judgesControl;
		private readonly ILogger<WiredJudgingUpdateViewModel> _logger;
		/// <summary>
		/// Lock registered with WPF in the constructor so that bindings and code share access to
		/// ConnectedDevices.
		/// </summary>
		private readonly object _connectedDevicesLock = new object();

		/// <summary>
		/// Shared by every scan delay and never recreated, so once Ok or Cancel cancels it, any
		/// later scan stops at its first delay.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;
		/// <summary>
		/// False while an update runs; CanUpdate checks it before it looks at the selection.
		/// </summary>
		private bool _canUpdate;
		private NotifyingObservableCollection<ConnectedDevice> _connectedDevices;
		private ListCollectionView _connectedDevicesView;
		private IEventAggregator _eventAggregator;
		/// <summary>
		/// Keeps scans from overlapping each other or an update; ScanCommand is enabled only while
		/// this is true.
		/// </summary>
		private bool _readyToScan;
		private DebouncedDelegateCommand _scanCommand;
		private DebouncedDelegateCommand _selectAllLikeThisCommand;
		private DebouncedDelegateCommand _selectAllLikeThisVersionCommand;
		private DebouncedDelegateCommand _selectAllLikeThisVersionOrLowerCommand;
		private ConnectedDevice _selectedConnectedDevice;
		private DebouncedDelegateCommand _selectUpdateFileCommand;
		private bool _showSelectUpdateFileButton;
		/// <summary>
		/// Timer ticks since the last KeepAlive or the last forced failure.
		/// </summary>
		private int _timeout;
		private DebouncedDelegateCommand _updateCommand;
		/// <summary>
		/// Full paths of the newest packages found by FindLatestUpdates; null when none was found.
		/// </summary>
		private string _updateFileIh;
		private string _updateFileJt;
		/// <summary>
		/// Parsed from the package names; stays as before when a name does not match the regex.
		/// </summary>
		private Version _updateVersionIh;
		private Version _updateVersionJt;
		/// <summary>
		/// Raises Elapsed every 1000 ms on a thread-pool thread, and only while an update is
		/// running.
		/// </summary>
		private readonly System.Timers.Timer _timeoutTimer = new System.Timers.Timer(1000);
		private bool _updatingNow;

		/// <summary>
		/// Order matters: the collection lock and the discovery handlers are set up before the
		/// first scan so that early events land in a ready list, and FindLatestUpdates runs first
		/// so discovered devices get a LatestVersion.
		/// </summary>
		public WiredJudgingUpdateViewModel(IContainerProvider containerProvider, IEventAggregator eventAggregator,
			IDialogService dialogService, ILogger<WiredJudgingUpdateViewModel> logger, IFileDialogService fileDialogService, IJudgesControl judgesControl, IExecute execute)
		{
			_containerProvider = containerProvider;
			_eventAggregator = eventAggregator;
			_dialogService = dialogService;
			_logger = logger;
			_fileDialogService = fileDialogService;
			_execute = execute;

			_cancellationTokenSource = new CancellationTokenSource();

			Title = Resources.WiredJudgingTerminals;
			_connectedDevices = new NotifyingObservableCollection<ConnectedDevice>();
			// Discovery events can arrive off the UI thread, so WPF needs this lock to read the
			// collection safely while bindings use it.
			BindingOperations.EnableCollectionSynchronization(_connectedDevices, _connectedDevicesLock);

			_judgesControl = judgesControl;
			_judgesControl.NewDeviceFound += NewDevice;
			_judgesControl.TerminalStatusReceived += JudgesControlOnTerminalStatusReceived;

			_timeoutTimer.Elapsed += TimeoutTimerOnElapsed;

			_readyToScan = true;

			FindLatestUpdates();

			_canUpdate = true;
			ScanCommand.RaiseCanExecuteChanged();

			// Any device property change, such as IsSelected, makes the Update button re-check
			// CanUpdate.
			ConnectedDevices.ItemChanged += ConnectedDevicesOnPropertyChanged;

			// The view only sorts for display; ContinueUpgrade walks ConnectedDevices itself, so
			// update slots follow discovery order, not this sort.
			ConnectedDevicesView = new ListCollectionView(ConnectedDevices);

			ConnectedDevicesView.SortDescriptions.Add(new SortDescription("SystemNumber", ListSortDirection.Ascending));
			ConnectedDevicesView.SortDescriptions.Add(new SortDescription("JudgeNumber", ListSortDirection.Ascending));

			// Not awaited; the scan runs in the background while the dialog opens.
			ScanForDevicesAsync();
		}

		public NotifyingObservableCollection<ConnectedDevice> ConnectedDevices
		{
			get => _connectedDevices ??= new NotifyingObservableCollection<ConnectedDevice>();
			set => SetProperty(ref _connectedDevices, value);
		}

		public ListCollectionView ConnectedDevicesView
		{
			get => _connectedDevicesView;
			set => SetProperty(ref _connectedDevicesView, value);
		}

		public DebouncedDelegateCommand ScanCommand =>
			_scanCommand ??= new DebouncedDelegateCommand(ScanForDevices, CanScan);

		public DebouncedDelegateCommand SelectAllLikeThisCommand => _selectAllLikeThisCommand ??=
			new DebouncedDelegateCommand(SelectAllLIkeThis);

		public DebouncedDelegateCommand SelectAllLikeThisVersionCommand => _selectAllLikeThisVersionCommand ??=
			new DebouncedDelegateCommand(SelectAllLikeThisVersion);

		public DebouncedDelegateCommand SelectAllLikeThisVersionOrLowerCommand => _selectAllLikeThisVersionOrLowerCommand ??=
			new DebouncedDelegateCommand(SelectAllLikeThisVersionOrLower);

		public ConnectedDevice SelectedConnectedDevice
		{
			get => _selectedConnectedDevice;
			set => SetProperty(ref _selectedConnectedDevice, value);
		}

		public DebouncedDelegateCommand SelectUpdateFileCommand =>
			_selectUpdateFileCommand ??= new DebouncedDelegateCommand(SelectUpdateFile, CanSelectUpdateFile);

		public bool ShowSelectUpdateFileButton
		{
			get => _showSelectUpdateFileButton;
			set => SetProperty(ref _showSelectUpdateFileButton, value);
		}

		public DebouncedDelegateCommand UpdateCommand => _updateCommand ??= new DebouncedDelegateCommand(Update, CanUpdate);

		public bool UpdatingNow
		{
			get => _updatingNow;
			set => SetProperty(ref _updatingNow, value);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		///     Stop the update from occurring
		/// </summary>
		protected override void Cancel()
		{
			// Cancelling first stops any scan that is waiting on a delay, so it cannot change the
			// hub's mode or system ID after the reset below.
			_cancellationTokenSource.Cancel();
			_judgesControl.NewDeviceFound -= NewDevice;
			_judgesControl.TerminalStatusReceived -= JudgesControlOnTerminalStatusReceived;

			_judgesControl.SetHubMode(HubMode.Normal);

			base.Cancel();
		}

		private bool CanScan()
		{
			return _readyToScan;
		}

		private bool CanSelectUpdateFile()
		{
			return true;
		}

		private bool CanUpdate()
		{
			if (!_canUpdate)
			{
				return false;
			}

			// Are all devices of an acceptable type?
			var devices = ConnectedDevices.Where(d => d.IsSelected).ToList();

			// Only 1s selected
			if (devices.Any())
			{
				// An update needs a selection of one kind only: hub-type devices (Welvanix330 or
				// DiveMonitor) or judging terminals, never a mix. An empty selection, or one with
				// only other device types, cannot update.
				if (devices.Any(d => d.DeviceType is DeviceType.Welvanix330 or DeviceType.DiveMonitor) &&
				    devices.All(d => d.DeviceType is not DeviceType.JudgingTerminal))
				{
					return devices.Any(d => d.DeviceType is DeviceType.Welvanix330 or DeviceType.DiveMonitor);
				}

				// Only Js selected
				if (devices.Any(d => d.DeviceType is DeviceType.JudgingTerminal))
				{
					return devices.All(d => d.DeviceType is not DeviceType.Welvanix330 && d.DeviceType is not DeviceType.DiveMonitor);
				}

				return false;
			}

			return false;
		}

		private void ConnectedDevicesOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// ItemChanged can be raised from a device update off the UI thread, so the command
			// refresh is marshalled.
			_execute.OnUIThread(UpdateCommand.RaiseCanExecuteChanged);
		}

		/// <summary>
		/// Reached straight from Update, or later from the downgrade confirmation; it closes off
		/// the dialog and both commands until DeviceDone finishes the run.
		/// </summary>
		private void ContinueUpgrade(string fwFileName, string temporaryDirectory)
		{
			CanClose = false;
			_readyToScan = false;
			ScanCommand.RaiseCanExecuteChanged();

			_canUpdate = false;
			UpdateCommand.RaiseCanExecuteChanged();

			// Subscribed before the first notification so that no completion or keep-alive from
			// slot 1 is missed.
			_judgesControl.DeviceDone += DeviceDone;
			_judgesControl.KeepAlive += KeepAlive;

			// The whole list is passed, unselected devices included; their Ignored status and slot
			// 0 tell them apart.
			_judgesControl.SetUpdateDevices(ConnectedDevices);

			_judgesControl.SetParser(fwFileName);
			_judgesControl.Parser.PacketSize = 64; // use two packets per frame

			var index = 1;

			// Selected devices get slots 1, 2, 3… in collection order. For example, with A
			// selected, B not and C selected, A gets slot 1, B gets slot 0 and C gets slot 2.
			foreach (var device in ConnectedDevices)
			{
				if (device.IsSelected)
				{
					device.UpdateStatus = UpdateStatus.Starting;
					device.Slot = index++;
				}
				else
				{
					device.UpdateStatus = UpdateStatus.Ignored;
					device.Slot = 0;
				}
			}

			// Relies on at least one selected device, which CanUpdate requires before the command
			// can run.
			var first = ConnectedDevices.First(d => d.Slot == 1);
			first.UpdateStatus = UpdateStatus.Notified;
			SendUpdateNotification(first, _judgesControl.Parser.PacketCount);

			// The timer starts only after the first notification, and _timeout is not reset here.
			_timeoutTimer.Enabled = true;
			UpdatingNow = true;

			// The folder holds the extracted and decrypted files; it is removed only after
			// SetParser has been given the path. A raw file choice has no temporary folder, so
			// nothing is deleted.
			if (!string.IsNullOrWhiteSpace(temporaryDirectory))
			{
				Directory.Delete(temporaryDirectory, true);
			}
		}

		/// <summary>
		/// Raised by the judges control when a device finishes, or by the timeout handler after it
		/// marks a device failed. It chains to the device in slot + 1, so slot 2 finishing notifies
		/// slot 3, and the last slot ends the run.
		/// </summary>
		private void DeviceDone(object sender, FirmwareUpdateEventArgs args)
		{
			var device = args.Device;
			var slot = device.Slot;
			var nextDevice = ConnectedDevices.FirstOrDefault(d => d.Slot == slot + 1);

			if (nextDevice != null)
			{
				nextDevice.UpdateStatus = UpdateStatus.Notified;
				SendUpdateNotification(nextDevice, _judgesControl.Parser.PacketCount);
			}
			else
			{
				_timeoutTimer.Enabled = false;

				_readyToScan = true;
				_canUpdate = true;

				// This can run on a timer thread, so command refreshes are marshalled to the UI.
				_execute.OnUIThread(ScanCommand.RaiseCanExecuteChanged);
				_execute.OnUIThread(UpdateCommand.RaiseCanExecuteChanged);

				// For example, with three devices Done and one in Failure, the message reports 3
				// updated and 1 failed.
				if (ConnectedDevices.Any(d => d.UpdateStatus == UpdateStatus.Failure))
				{
					var succeeded = ConnectedDevices.Count(d => d.UpdateStatus == UpdateStatus.Done);
					var failed = ConnectedDevices.Count(d => d.UpdateStatus == UpdateStatus.Failure);

					var completionString =
						$"{succeeded} devices updated successfully.\r\n{failed} devices failed.";

					_execute.OnUIThreadAsync(() => _dialogService.ShowMessageAsync(completionString));
				}
				else
				{
					_execute.OnUIThreadAsync(() => _dialogService.ShowMessageAsync("All Devices Updated!"));
				}

				// Unhooked so that stray events after the run cannot restart the slot chain.
				_judgesControl.DeviceDone -= DeviceDone;
				_judgesControl.KeepAlive -= KeepAlive;

				_judgesControl.SetUpdateDevices(null);
				_execute.OnUIThread(() => UpdatingNow = false);
				_execute.OnUIThread(() => CanClose = true);

				// Rescans, without awaiting, so that the list shows the new firmware versions.
				ScanForDevicesAsync();
			}
		}

		/// <summary>
		/// Only the managed cleanup path does work; the finalizer passes false and returns at once.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}

			(_judgesControl as IDisposable)?.Dispose();
			_timeoutTimer?.Dispose();
			_cancellationTokenSource?.Dispose();
		}

		/// <summary>
		/// Wraps the downgrade question's answer; a yes continues with the already decrypted file,
		/// and a no does nothing further.
		/// </summary>
		private Action<bool> DowngradeConfirmationCallback(string fwFileName, string temporaryDirectory) =>
			b =>
			{
				if (b)
				{
					ContinueUpgrade(fwFileName, temporaryDirectory);
				}
			};

		~WiredJudgingUpdateViewModel() =>
			// Do not change this code. Put clean-up code in 'Dispose(bool disposing)' method
			Dispose(false);

		/// <summary>
		/// With no path given it looks in the Updates folder under the program data directory. If
		/// that folder is missing, the earlier file and version fields stay as they were.
		/// </summary>
		private void FindLatestUpdates(string pathToUse = null)
		{
			string updatesPath;

			if (!string.IsNullOrWhiteSpace(pathToUse))
			{
				updatesPath = pathToUse;
			}
			else
			{
				updatesPath = Path.Combine(ApplicationConstants.ProgramDataDirectory);
				updatesPath = Path.Combine(updatesPath, "Updates");
			}

			if (!Directory.Exists(updatesPath))
			{
				return;
			}

			var di = new DirectoryInfo(updatesPath);
			// The most recently written file wins, not the highest version in its name. For
			// example, if "JT-5910_2.0.9.fwp" was written after "JT-5910_2.1.3.fwp", the 2.0.9
			// package is chosen.
			_updateFileIh = di.GetFiles("IH-5970_*.fwp").OrderByDescending(f => f.LastWriteTime).FirstOrDefault()?.FullName;
			_updateFileJt = di.GetFiles("JT-5910_*.fwp").OrderByDescending(f => f.LastWriteTime).FirstOrDefault()?.FullName;

			if (!string.IsNullOrWhiteSpace(_updateFileIh))
			{
				var fileName = Path.GetFileName(_updateFileIh);
				var match = firmwareFileVersionRegex.Match(fileName);

				if (match.Success)
				{
					// The regex allows only digits and dots, so Version can parse the captured
					// text.
					_updateVersionIh = new Version(match.Groups["Version"].Value);
				}
			}

			if (!string.IsNullOrWhiteSpace(_updateFileJt))
			{
				var fileName = Path.GetFileName(_updateFileJt);
				var match = firmwareFileVersionRegex.Match(fileName);

				if (match.Success)
				{
					_updateVersionJt = new Version(match.Groups["Version"].Value);
				}
			}
		}

		private string GetTemporaryDirectory()
		{
			// A random name under the user's temp path keeps each extraction in its own empty
			// folder.
			var tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(tempDirectory);

			return tempDirectory;
		}

		/// <summary>
		/// Builds a judging terminal record from a status reply. Entries start as Ignored and
		/// unselected until the user picks them.
		/// </summary>
		private void JudgesControlOnTerminalStatusReceived(object sender, TerminalStatusEventArgs args)
		{
			var device = new ConnectedDevice
			{
				DeviceType = DeviceType.JudgingTerminal,
				SerialNumber = args.TerminalStatus.SerialNumber,
				SerialNumberList = args.TerminalStatus.SerialNumberList,
				Voltage = args.TerminalStatus.Voltage,
				JudgeNumber = args.JudgeNumber,
				SystemNumber = args.TerminalStatus.SystemNumber,
				UpdateStatus = UpdateStatus.Ignored
			};

			var version = new Version(0, 0);

			// A trailing letter is read as a hex digit and written as a decimal number, so "2.1.b"
			// becomes "2.1.11". A letter that is not hex leaves i at 0, so "2.1.x" becomes
			// "2.1.0".
			if (char.IsLetter(args.TerminalStatus.VersionString[args.TerminalStatus.VersionString.Length - 1]))
			{
				int.TryParse(args.TerminalStatus.VersionString[args.TerminalStatus.VersionString.Length - 1].ToString(),
					NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var i);
				args.TerminalStatus.VersionString = $"{args.TerminalStatus.VersionString.Substring(0, args.TerminalStatus.VersionString.Length - 1)}{i}";
			}
			
			// A reply whose version still cannot be parsed is dropped, and that terminal is not
			// listed.
			if (Version.TryParse(args.TerminalStatus.VersionString, out version))
			{
				device.Version = version;

				// Records the lowest terminal version, which the end of a scan uses to decide
				// whether to show the firmware warning.
				DataAccessHelpers.SetLowestJtVersion(version);

				if (!string.IsNullOrWhiteSpace(_updateFileJt) && _updateVersionJt != null)
				{
					device.LatestVersion = _updateVersionJt;
				}

				_execute.OnUIThread(() =>
				{
					// Merging into the existing instance keeps its selection, slot and update
					// status, which the list and the update run refer to.
					var alreadyInList = ConnectedDevices.FirstOrDefault(d => d.SerialNumber == device.SerialNumber);

					if (alreadyInList == null)
					{
						ConnectedDevices.Add(device);
					}
					else
					{
						alreadyInList.Version = device.Version;
						alreadyInList.DeviceType = device.DeviceType;
						alreadyInList.Voltage = device.Voltage;
						alreadyInList.SystemNumber = device.SystemNumber;
						alreadyInList.JudgeNumber = device.JudgeNumber;
						alreadyInList.SerialNumber = device.SerialNumber;
						alreadyInList.SerialNumberList = device.SerialNumberList;
						alreadyInList.LatestVersion = device.LatestVersion;
					}
				});
			}
		}

		/// <summary>
		/// Any keep-alive from the hub during an update restarts the silence count.
		/// </summary>
		private void KeepAlive(object sender, EventArgs args) => _timeout = 0;

		/// <summary>
		/// Handles hub-type devices that the judges control reports, and gives them the hub package
		/// version as their LatestVersion when that version is known.
		/// </summary>
		private void NewDevice(object sender, FirmwareUpdateEventArgs args)
		{
			var device = args.Device;

			if (!string.IsNullOrWhiteSpace(_updateFileIh) && _updateVersionIh != null)
			{
				device.LatestVersion = _updateVersionIh;
			}

			_execute.OnUIThread(() =>
			{
				var alreadyInList = ConnectedDevices.FirstOrDefault(d => d.SerialNumber == device.SerialNumber);

				if (alreadyInList == null)
				{
					ConnectedDevices.Add(device);
				}
				else
				{
					alreadyInList.Version = device.Version;
					alreadyInList.DeviceType = device.DeviceType;
					alreadyInList.Voltage = device.Voltage;
					alreadyInList.SystemNumber = device.SystemNumber;
					alreadyInList.JudgeNumber = device.JudgeNumber;
					alreadyInList.SerialNumber = device.SerialNumber;
					alreadyInList.SerialNumberList = device.SerialNumberList;
					alreadyInList.LatestVersion = device.LatestVersion;
				}
			});
		}

		private void NewLogMessage(object sender, LogEventArgs e)
		{
			_logger.LogTrace($"UPD: {e.LogMessage}");
		}

		/// <summary>
		///     Stop the update from occurring
		/// </summary>
		protected override void Ok(object obj)
		{
			_cancellationTokenSource.Cancel();
			_judgesControl.NewDeviceFound -= NewDevice;
			_judgesControl.TerminalStatusReceived -= JudgesControlOnTerminalStatusReceived;

			_judgesControl.SetHubMode(HubMode.Normal);

			base.Ok(obj);
		}

		/// <summary>
		/// Async void wrapper so the command can start the awaited scan.
		/// </summary>
		public async void ScanForDevices()
		{
			await ScanForDevicesAsync();
		}

		private async Task ScanForDevicesAsync()
		{
			// Set before the guard, so a call that overlaps a running scan or update leaves
			// CanClose false until that work sets it back to true.
			CanClose = false;

			if (!_readyToScan)
			{
				return;
			}

			_readyToScan = false;
			ScanCommand.RaiseCanExecuteChanged();

			// Saved so that an older hub can be put back on its own system after scanning at 127.
			var originalSystemId = _judgesControl.GetSystemId();

			// Hubs at 2.0.0 or later scan on their own in FastScan mode; older hubs are driven
			// step by step, with waits so the devices have time to answer.
			if (DataAccessHelpers.ConnectedHubVersion >= new Version("2.0.0"))
			{
				_judgesControl.SetHubMode(HubMode.FastScan);
			}
			else
			{
				_judgesControl.ScanForDevices();
				await Task.Delay(200, _cancellationTokenSource.Token);

				if (_cancellationTokenSource.IsCancellationRequested)
				{
					return;
				}

				// Switching to system 127 enables the hub to gather all responses to the scan request
				_judgesControl.SetSystemId(127);
				_judgesControl.RequestAllTerminalStatuses();

				await Task.Delay(2000, _cancellationTokenSource.Token);

				if (_cancellationTokenSource.IsCancellationRequested)
				{
					return;
				}

				SendScanCommands();

				await Task.Delay(4000, _cancellationTokenSource.Token);

				if (_cancellationTokenSource.IsCancellationRequested)
				{
					return;
				}

				SendScanCommands();
			}

			// Both paths wait a last 2 seconds for late answers before the hub is switched back.
			await Task.Delay(2000, _cancellationTokenSource.Token);

			if (_cancellationTokenSource.IsCancellationRequested)
			{
				return;
			}

			// Newer hubs are left in Update mode, ready for ContinueUpgrade; older hubs get their
			// original system ID back.
			if (DataAccessHelpers.ConnectedHubVersion >= new Version("2.0.0"))
			{
				_judgesControl.SetHubMode(HubMode.Update);
			}
			else
			{
				_judgesControl.SetSystemId(originalSystemId);
			}

			_readyToScan = true;
			_execute.OnUIThread(UpdateCommand.RaiseCanExecuteChanged);
			_execute.OnUIThread(ScanCommand.RaiseCanExecuteChanged);

			// Warns only when both versions are known and either is too old. For example, a hub at
			// 2.0.8 with a lowest terminal at 2.0.5 triggers the warning.
			if (DataAccessHelpers.ConnectedHubVersion != null && DataAccessHelpers.LowestJtVersion != null &&
			    (DataAccessHelpers.ConnectedHubVersion < new Version("2.0.7") ||
			     DataAccessHelpers.LowestJtVersion < new Version("2.0.9")))
			{
				await _dialogService.ShowMessageAsync(Resources.PleaseUpdateFirmware);
			}

			CanClose = true;
		}

		/// <summary>
		/// Needs a selected row; it replaces the whole selection with every device of that row's
		/// type.
		/// </summary>
		private void SelectAllLIkeThis()
		{
			var deviceType = SelectedConnectedDevice.DeviceType;

			foreach (var device in ConnectedDevices)
			{
				device.IsSelected = device.DeviceType == deviceType;
			}
		}

		private void SelectAllLikeThisVersion()
		{
			var deviceType = SelectedConnectedDevice.DeviceType;
			var version = SelectedConnectedDevice.Version;

			foreach (var device in ConnectedDevices)
			{
				device.IsSelected = device.DeviceType == deviceType && device.Version == version;
			}
		}

		private void SelectAllLikeThisVersionOrLower()
		{
			var deviceType = SelectedConnectedDevice.DeviceType;
			var version = SelectedConnectedDevice.Version;

			foreach (var device in ConnectedDevices)
			{
				// For example, a terminal at 2.1.0 selects terminals at 2.0.9 and 2.1.0, but not
				// one at 2.1.3.
				device.IsSelected = device.DeviceType == deviceType && device.Version <= version;
			}
		}

		/// <summary>
		/// Only the folder of the chosen file is used. FindLatestUpdates then takes the newest
		/// matching package from that folder, so a newer package there wins over the chosen file.
		/// </summary>
		private void SelectUpdateFile()
		{
			var fileType = new FileType("Firmware Package (*.fwp)", ".fwp");
			var fileTypes = new[] { fileType };

			var fileDialogResult = _fileDialogService.ShowOpenFileDialog(default,
				fileTypes, fileType);

			if (fileDialogResult.IsValid)
			{
				var directory = Path.GetDirectoryName(fileDialogResult.FileName);

				FindLatestUpdates(directory);
				// Rescanned so that the listed devices pick up the LatestVersion of the new
				// packages.
				ScanForDevicesAsync();
			}
		}

		private void SendScanCommands()
		{
		}

		private void SendUpdateNotification(ConnectedDevice device, int packetCount)
		{
			_judgesControl.SendUpdateNotification(device, packetCount);
		}

		/// <summary>
		/// Runs on a timer thread. After ten ticks with no keep-alive, the first Updating device is
		/// failed and DeviceDone moves on to the next slot. While no device is Updating, the count
		/// keeps rising and nothing happens.
		/// </summary>
		private void TimeoutTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
		{
			_timeout++;

			if (_timeout >= TimeoutValue)
				// DeviceDone on first device that's updating
			{
				var updating = ConnectedDevices.FirstOrDefault(d => d.UpdateStatus == UpdateStatus.Updating);

				if (updating != null)
				{
					_timeout = 0;
					updating.UpdateStatus = UpdateStatus.Failure;
					DeviceDone(this, new FirmwareUpdateEventArgs(updating));
				}
			}
		}

		/// <summary>
		/// Async void command handler. Leaving at any check below keeps the run from starting, and
		/// ContinueUpgrade runs only once every check has passed.
		/// </summary>
		private async void Update()
		{
			var welvanix330Device = ConnectedDevices.FirstOrDefault(x => x.DeviceType == DeviceType.Welvanix330);

			// Any Welvanix330 in the list is given version 1.1.1. Because that is below 2.0.0, a
			// selected Welvanix330 always triggers the confirmation below.
			if (welvanix330Device != null) welvanix330Device.Version = new Version(1, 1, 1);

			if (ConnectedDevices
				    .Where(d => d.IsSelected &&
				                (d.DeviceType == DeviceType.Welvanix330 ||
				                 d.DeviceType == DeviceType.DiveMonitor)).Any(d => d.Version < new Version(2, 0, 0)))
			{
				var result = await _dialogService.ShowYesNoQuestionAsync(Resources.DoubleCheckJTVersion);

				if (!result)
				{
					return;
				}
			}
			
			// Shown before every update, whichever device type is selected.
			await _dialogService.ShowMessageAsync("JT-01 firmware v2.1.3 introduced digital contrast control.\r\n\r\n" +
												  "If your JT-01 screen is hard to read,\r\npress and hold the CLEAR button for 3-4 seconds.\r\n" +
												  "Then use the 0 and 4 buttons to adjust \r\nthe contrast up and down.\r\n\r\n" +
												  "Press ENTER to save the new contrast.");

			var newFileType = new FileType("FWP File", ".fwp");
			var fileTypes = new List<FileType> { newFileType };

			FileDialogResult fileDialogResult = null;

			// Holding Ctrl opens a file picker so any package can be chosen; otherwise the default
			// package for the selected device type is used.
			if ((Keyboard.Modifiers & ModifierKeys.Control) is ModifierKeys.Control)
			{
				var fileDialogService = new FileDialogService();

				fileDialogResult = fileDialogService.ShowOpenFileDialog(default,
					fileTypes, fileTypes.First());
			}
			else
			{
				// Default to the "standard" file
				string fwFileName = null;
				// The first selected device decides the package, since CanUpdate does not allow a
				// mix of hub-type devices and terminals.
				var firstDevice = ConnectedDevices.First(d => d.IsSelected).DeviceType;

				switch (firstDevice)
				{
					case DeviceType.Welvanix330:
					case DeviceType.DiveMonitor:
						fwFileName = _updateFileIh;
						break;
					case DeviceType.JudgingTerminal:
						fwFileName = _updateFileJt;
						break;
				}

				// When no default package was found, the result stays null and the method ends
				// quietly.
				if (fwFileName != null)
				{
					fileDialogResult = new FileDialogResult(fwFileName, newFileType);
				}
			}

			if (fileDialogResult?.IsValid == true)
			{
				string fwFileName;
				// Extract files
				string temporaryDirectory = null;

				// Reference comparison: results built with newFileType go through extraction and
				// checks, while any other file type is used as given.
				if (fileDialogResult.SelectedFileType == newFileType)
				{
					temporaryDirectory = GetTemporaryDirectory();
					Directory.CreateDirectory(temporaryDirectory);
					XDocument xml;

					try
					{
						// The package is a zip archive that must hold fileInfo.xml and fw.s19; a
						// bad archive or bad XML shows the corrupt-file message.
						ZipFile.ExtractToDirectory(fileDialogResult.FileName, temporaryDirectory);

						xml = XDocument.Load(Path.Combine(temporaryDirectory, "fileInfo.xml"));
					}
					catch (Exception e) when (e is InvalidDataException or IOException or System.Xml.XmlException)
					{
						await _dialogService.ShowMessageAsync(
							"This FWP file is corrupt. Please obtain a new file from Contoso Support");

						return;
					}

					if (!xml.Descendants("ProductType").Any())
					{
						await _dialogService.ShowMessageAsync(
							"This FWP file is corrupt. Please obtain a new file from Contoso Support");

						return;
					}

					if (!xml.Descendants("Checksum").Any())
					{
						await _dialogService.ShowMessageAsync(
							"This FWP file is corrupt. Please obtain a new file from Contoso Support");

						return;
					}

					if (!xml.Descendants("Version").Any())
					{
						await _dialogService.ShowMessageAsync(
							"This FWP file is corrupt. Please obtain a new file from Contoso Support");

						return;
					}

					// Check for product type matching list
					var productType = string.Empty;

					// The expected product type comes from the first selected device and must
					// match the package's ProductType exactly.
					switch (ConnectedDevices.First(d => d.IsSelected).DeviceType)
					{
						case DeviceType.Welvanix330:
						case DeviceType.DiveMonitor:
							productType = "IH-01";
							break;
						case DeviceType.JudgingTerminal:
							productType = "JT-01";
							break;
					}

					if (productType != xml.Descendants("ProductType").First().Value)
					{
						await _dialogService.ShowMessageAsync("This FWP file is not valid for the selected device(s)");
						return;
					}

					// The firmware text is AES-decrypted with a shared constant, and its SHA-1 is
					// compared with the package's Checksum.
					var encryptedS19 = File.ReadAllText(Path.Combine(temporaryDirectory, "fw.s19"), Encoding.UTF8);
					var decryptedHexfile = CryptoService.DecryptStringAES(encryptedS19, SharedDataConstants.FwpSharedSecret);
					string checksum;

					using (var generateStreamFromString =
						CryptoService.GenerateStreamFromString(decryptedHexfile))
					{
						// BitConverter gives uppercase pairs such as "AB-CD", which become "ABCD";
						// the comparison below is case-sensitive.
						checksum = BitConverter.ToString(SHA1.Create().ComputeHash(generateStreamFromString)).Replace("-", string.Empty);
					}

					if (checksum != xml.Descendants("Checksum").First().Value)
					{
						await _dialogService.ShowMessageAsync(
							"This FWP file is corrupt. Please obtain a new file from Contoso Support");

						return;
					}

					// The parser reads this decrypted copy, not the encrypted fw.s19.
					File.WriteAllText(Path.Combine(temporaryDirectory, "fw_dec.s19"), decryptedHexfile, Encoding.UTF8);

					var updateVersion = Version.Parse(xml.Descendants("Version").First().Value);

					// Any selected device that is newer than the package makes this a downgrade.
					// The method returns after asking, and the callback continues the update
					// later.
					if (ConnectedDevices.Where(d => d.IsSelected).Any(
						    d => d.Version > updateVersion))
					{
						fwFileName = Path.Combine(temporaryDirectory, "fw_dec.s19");

						_dialogService.ShowYesNoQuestionWithCallback(
							"This is a downgrade for one or more device. Do you wish to continue?",
							DowngradeConfirmationCallback(fwFileName, temporaryDirectory));
						return;
					}

					fwFileName = Path.Combine(temporaryDirectory, "fw_dec.s19");
				}
				else
				{
					// A file that is not a package is handed to the parser as it is, with no
					// temporary folder to clean up.
					fwFileName = fileDialogResult.FileName;
				}

				ContinueUpgrade(fwFileName, temporaryDirectory);
			}
		}
	}
}
