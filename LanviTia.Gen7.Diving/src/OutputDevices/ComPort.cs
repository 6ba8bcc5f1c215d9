/*
 * Sends scoreboard byte streams out of one serial port whose name, baud rate and parity come from
 * SetOption. Initialize copies those settings onto a single SerialPort with 8 data bits and one
 * stop bit, then opens it, so the options must be set before Initialize is called. After one
 * successful Initialize, later calls return true at once and do not reapply the settings. Write,
 * SafeOpen, SafeClose and Dispose all act on that same port object under one lock.
 */
using LanviTia.DeviceEnumerator.Core;
using LanviTia.Gen7.Diving.Common;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Protocols;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Ports;
using System.Linq;


namespace LanviTia.Gen7.Diving.OutputDevices
{
	public class ComPort : AbstractScoreboardOutputDevice
	{
		public ComPort(ILogger<ComPort> logger)
			: base(logger) {
		}

		/// <summary>
		/// Set by SetOption and stays zero until then; it reaches the port only inside Initialize.
		/// </summary>
		int _baudRate;

		bool _isInitialized;

		/// <summary>
		/// Guards every use of _outputPort so a Write cannot overlap an Open, Close or Dispose on
		/// another thread.
		/// </summary>
		private readonly object _lockObject = new();

		/// <summary>
		/// Options offered to the settings UI, under the keys the settings write; SetOption also
		/// accepts the SerialBaudRate, SerialParity, SerialPort and PortName keys not listed here.
		/// </summary>
		private readonly Dictionary<OutputOption, ScoreboardOptionType> _options = new()
		{
			{ OutputOption.BaudRate, ScoreboardOptionType.BaudRate },
			{ OutputOption.Parity, ScoreboardOptionType.Parity },
			{ OutputOption.ComPort, ScoreboardOptionType.SerialPort },
		};

		private readonly SerialPort _outputPort = new();

		/// <summary>
		/// Parsed from a case-insensitive name in SetOption, and Parity.None until set, because
		/// that is the enum's zero value.
		/// </summary>
		Parity _parity;

		/// <summary>
		/// Protocol types this device accepts, exposed through AllowedProtocols.
		/// </summary>
		private readonly List<Type> _protocols = new()
		{
			typeof(NorrevoStandardScoreboardProtocol),
			typeof(WelvanixEnhancedScoreboardProtocolEncrypted),
			typeof(WelvanixDisplayLinkLeaderboardProtocol),
			typeof(DaktronicsRtdScoreboardProtocol),
			typeof(OmegaDakNumericScoreboardProtocol),
		};

		/// <summary>
		/// Read-only wrappers built on the first read of AllowedProtocols or Options and reused
		/// after that.
		/// </summary>
		ReadOnlyCollection<Type>? _readOnlyProtocols;
		ReadOnlyDictionary<OutputOption, ScoreboardOptionType>? _readOnlyOptions;
		/// <summary>
		/// Null until SetOption receives a port key, and Initialize returns false while it is null
		/// or blank.
		/// </summary>
		string? _portName;

		public override IReadOnlyList<Type> AllowedProtocols => _readOnlyProtocols ??= new(_protocols);

		public override bool CanBeMeetManagement => true;

		public override bool IsInitialized => _isInitialized;

		public override string Name => Resources.ComPort;

		public override IReadOnlyDictionary<OutputOption, ScoreboardOptionType> Options => _readOnlyOptions ??= new(_options);

		/// <summary>
		/// The port is closed and disposed only when isDisposing is true, but the disposed flag is
		/// set on every path, so a second call does nothing.
		/// </summary>
		protected override void Dispose(bool isDisposing) {
			if (!_isDisposed) {
				if (isDisposing) {

					lock (_lockObject) {
						if (_outputPort is not null) {
							if (_outputPort.IsOpen) {
								_outputPort.Close();
							}

							_outputPort.Dispose();
						}
					}
				}
			}

			_isDisposed = true;
		}

		/// <summary>
		/// Lists the COM port names of FTDI and USB serial adapters; entries can be null because
		/// the result is forced non-null. The enumerator (019) lists FTDI devices of no known
		/// product as Unknown and other serial ports as ComPort.
		/// </summary>
		public override IEnumerable<string> GetConnectedDevices(IEnumerable<UsbDeviceInfo> allDevices) {
			// ToList evaluates the filter immediately, so the caller gets the devices as they were
			// at call time.
			return
				allDevices
					.Where(d => d.UsbDeviceType is UsbDeviceType.Unknown || d.UsbDeviceType is UsbDeviceType.ComPort)
					.Select(d => d.ComPort)
					.ToList()!;
		}

		public override bool Initialize() {
			// Because of this early return, SetOption changes made after a successful call never
			// reach the port.
			if (_isInitialized)
				return true;

			lock (_lockObject) {
				// These settings are assigned before the port-name check, so they stay on the port
				// object even when Initialize returns false.
				_outputPort.BaudRate = _baudRate;
				_outputPort.DataBits = 8;
				_outputPort.Parity = _parity;
				_outputPort.StopBits = StopBits.One;

				if (string.IsNullOrWhiteSpace(_portName)) {
					Logger.LogError("No Adapter Found");
					return false;
				}

				// Each open failure is logged by exception type and returns false, leaving
				// _isInitialized false so that a later Initialize tries again.
				try {
					_outputPort.PortName = _portName;
					_outputPort.Open();
				}
				catch (ArgumentException) {
					Logger.LogError("ArgumentException");
					return false;
				}
				catch (InvalidOperationException) {
					Logger.LogError("InvalidOperationException");
					return false;
				}
				catch (IOException) {
					Logger.LogError("IOException");
					return false;
				}
				catch (UnauthorizedAccessException) {
					Logger.LogError("UnauthorizedAccessException");
					return false;
				}
			}

			// Set only after Open succeeds, which is the only path that reaches here.
			_isInitialized = true;
			Logger.LogInformation("Success!");
			return true;
		}

		/// <summary>
		/// Closing does not reset _isInitialized, so SafeOpen, not Initialize, is the way to reopen
		/// with the name and settings already on the port.
		/// </summary>
		public override void SafeClose() {
			lock (_lockObject) {
				if (_outputPort.IsOpen) {
					_outputPort.Close();
				}
			}
		}

		/// <summary>
		/// Errors are logged and swallowed; opening a port that is already open throws
		/// InvalidOperationException, which ends up in the log here.
		/// </summary>
		public override void SafeOpen() {
			lock (_lockObject) {
				try {
					_outputPort.Open();
				}
				catch (ArgumentException) {
					Logger.LogError("ArgumentException");
				}
				catch (InvalidOperationException) {
					Logger.LogError("InvalidOperationException");
				}
				catch (IOException) {
					Logger.LogError("IOException");
				}
				catch (UnauthorizedAccessException) {
					Logger.LogError("UnauthorizedAccessException");
				}
			}
		}

		/// <summary>
		/// Unknown keys are ignored. Baud values must be boxed ints and the others strings, or the
		/// cast throws. For example, "even" parses to Parity.Even, while an unknown name makes
		/// Enum.Parse throw.
		/// </summary>
		public override void SetOption(OutputOption optionName, object value) {
			if (optionName is OutputOption.SerialBaudRate or OutputOption.BaudRate) {
				_baudRate = (int)value;
			}
			else if (optionName is OutputOption.SerialParity or OutputOption.Parity) {
				_parity = (Parity)Enum.Parse(typeof(Parity), (string)value, true);
			}
			else if (optionName is OutputOption.SerialPort or OutputOption.PortName or OutputOption.ComPort) {
				_portName = (string)value;
			}
		}

		/// <summary>
		/// The data is copied before the lock is taken; if the port is closed, it is dropped
		/// without an error.
		/// </summary>
		public override void Write(IList<byte> data) {
			byte[] dataArray = data.ToArray();

			lock (_lockObject) {
				if (_outputPort is not null && _outputPort.IsOpen) {
					_outputPort.Write(dataArray, 0, dataArray.Length);
				}
			}
		}
	}
}
