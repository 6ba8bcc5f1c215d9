/*
 * Sends scoreboard bytes to a USB serial extender that is picked by serial number. SetOption
 * stores the baud rate, parity and serial number. Initialize resolves the serial number to a COM
 * port through UsbDeviceEnumerator, or uses the stored value itself when it looks like a COM port
 * name, then sets 8 data bits and one stop bit and opens the port. Write, SafeOpen, SafeClose and
 * Dispose share one port and one lock, and a successful Initialize is not repeated.
 */
using LanviTia.DeviceEnumerator;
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
using System.Text.RegularExpressions;


namespace LanviTia.Gen7.Diving.OutputDevices
{
	public class SerialExtender : AbstractScoreboardOutputDevice
	{
		public SerialExtender(ILogger<SerialExtender> logger)
			: base(logger) {
		}

		/// <summary>
		/// Set by SetOption and applied only when Initialize runs.
		/// </summary>
		int _baudRate;

		bool _isInitialized;

		/// <summary>
		/// Serializes every access to _outputPort across Write, open, close and dispose.
		/// </summary>
		private readonly object _lockObject = new();

		Parity _parity;

		/// <summary>
		/// Holds either a device serial number or a COM port name, and must be set through
		/// SetOption before Initialize.
		/// </summary>
		string _serialNumber;

		private readonly SerialPort _outputPort = new();

		/// <summary>
		/// The ComPort key is typed as SerialNumber here, so the settings offer device serial
		/// numbers under that key.
		/// </summary>
		private Dictionary<OutputOption, ScoreboardOptionType> _options = new()
		{
			{ OutputOption.BaudRate, ScoreboardOptionType.BaudRate },
			{ OutputOption.Parity, ScoreboardOptionType.Parity },
			{ OutputOption.ComPort, ScoreboardOptionType.SerialNumber },
		};
		List<Type> _protocols = new()
		{
			typeof(NorrevoStandardScoreboardProtocol),
			typeof(WelvanixEnhancedScoreboardProtocolEncrypted),
			typeof(WelvanixDisplayLinkLeaderboardProtocol),
			typeof(DaktronicsRtdScoreboardProtocol),
			typeof(OmegaDakNumericScoreboardProtocol),
		};

		ReadOnlyCollection<Type>? _readOnlyProtocols;
		ReadOnlyDictionary<OutputOption, ScoreboardOptionType>? _readOnlyOptions;

		public override IReadOnlyList<Type> AllowedProtocols => _readOnlyProtocols ??= new(_protocols);

		public override bool CanBeMeetManagement => true;

		public override bool IsInitialized => _isInitialized;

		public override string Name => Resources.UsbConnect;

		public override IReadOnlyDictionary<OutputOption, ScoreboardOptionType> Options => _readOnlyOptions ??= new(_options!);

		/// <summary>
		/// The port is released only when isDisposing is true, and the flag set afterward makes
		/// repeated calls do nothing.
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
		/// The match is a case-sensitive substring test on the description. The query is lazy, so
		/// it runs again each time the result is enumerated.
		/// </summary>
		public override IEnumerable<string> GetConnectedDevices(IEnumerable<UsbDeviceInfo> allDevices) {
			return allDevices
					.Where(d => d.Description.Contains("Serial Extender") || d.Description.Contains("USB-to-USB"))
					.Select(s => s.SerialNumber);
		}

		public override bool Initialize() {
			if (_isInitialized)
				return true;

			lock (_lockObject) {
				_outputPort.BaudRate = _baudRate;
				_outputPort.DataBits = 8;
				_outputPort.Parity = _parity;
				_outputPort.StopBits = StopBits.One;

				// The device list is read fresh on every attempt, and the first device with an
				// equal serial number supplies the port.
				string? comPortForDevice = UsbDeviceEnumerator.GetUsableDevices()
					.FirstOrDefault(d => d.SerialNumber == _serialNumber)?.ComPort;

				if (string.IsNullOrWhiteSpace(comPortForDevice)) {
					// The pattern is unanchored, so any value containing COM followed by digits,
					// such as "COM12", is used directly as the port name.
					if (Regex.IsMatch(_serialNumber, @"COM\d+", RegexOptions.CultureInvariant)) {
						comPortForDevice = _serialNumber;
					}
					else {
						Logger.LogError("No Adapter Found");
						return false;
					}
				}

				try {
					// Non-null here, because both branches above either assign a non-blank name or
					// return.
					_outputPort.PortName = comPortForDevice!;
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

			// Reached only after the port has opened, and it makes later Initialize calls return
			// early.
			_isInitialized = true;
			Logger.LogInformation("Success!");
			return true;
		}

		/// <summary>
		/// Leaves _isInitialized true, so SafeOpen reopens with the port name already resolved.
		/// </summary>
		public override void SafeClose() {
			lock (_lockObject) {
				if (_outputPort.IsOpen) {
					_outputPort.Close();
				}
			}
		}
		/// <summary>
		/// Failures are only logged, including the InvalidOperationException thrown when the port
		/// is already open.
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
		/// The SerialNumber and ComPort keys both fill _serialNumber, and unknown keys are ignored.
		/// A wrongly typed value makes the cast throw.
		/// </summary>
		public override void SetOption(OutputOption optionName, object value) {
			if (optionName is OutputOption.SerialBaudRate or OutputOption.BaudRate) {
				_baudRate = (int)value;
			}
			else if (optionName is OutputOption.SerialParity or OutputOption.Parity) {
				_parity = (Parity)Enum.Parse(typeof(Parity), (string)value, true);
			}
			else if (optionName is OutputOption.SerialNumber or OutputOption.ComPort) {
				_serialNumber = (string)value;
			}
		}

		/// <summary>
		/// Bytes are copied outside the lock, and they are silently dropped while the port is
		/// closed.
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
