/*
 * Forwards scoreboard bytes to an IJudgesControl instead of a port. Write cuts the stream into
 * packets, each beginning at a byte with the high bit set, and passes each one to SendRawData, but
 * only while the controller reports that it is initialized. IsInitialized comes from the
 * controller, while Initialize, SafeOpen, SafeClose and SetOption do nothing, no options are
 * offered and no devices are listed.
 */
using LanviTia.DeviceEnumerator.Core;
using LanviTia.Gen7.Diving.Common;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Protocols;
using LanviTia.JudgesControlData;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Timers;
using System.Windows;


namespace LanviTia.Gen7.Diving.OutputDevices
{
	public class JudgesInterfaceHub : AbstractScoreboardOutputDevice
	{
		private IJudgesControl _judgesController;
		public JudgesInterfaceHub(
			IJudgesControl judgesControl,
			ILogger<JudgesInterfaceHub> logger)
			: base(logger) {
			_judgesController = judgesControl;
		}

		/// <summary>
		/// Held for the whole of Write, so the packets of two concurrent writes are never
		/// interleaved at the controller.
		/// </summary>
		private readonly Lock _lockObject = new();

		private Dictionary<OutputOption, ScoreboardOptionType> _options = new();

		/// <summary>
		/// Only this protocol type may be used with the hub.
		/// </summary>
		List<Type> _protocols = new()
		{
			typeof(WelvanixEnhancedScoreboardProtocolEncrypted),
		};

		ReadOnlyCollection<Type>? _readOnlyProtocols;
		ReadOnlyDictionary<OutputOption, ScoreboardOptionType>? _readOnlyOptions;

		public override IReadOnlyList<Type> AllowedProtocols => _readOnlyProtocols ??= new(_protocols);

		public override bool CanBeMeetManagement => false;

		public override bool IsInitialized => _judgesController.IsInitialized;

		public override string Name => Resources.JudgesInterfaceHub;

		public override IReadOnlyDictionary<OutputOption, ScoreboardOptionType> Options => _readOnlyOptions ??= new(_options!);

		protected override void Dispose(bool isDisposing) {
			if (!_isDisposed) {
			}

			_isDisposed = true;
		}

		public override IEnumerable<string> GetConnectedDevices(IEnumerable<UsbDeviceInfo> allDevices) {
			return new List<string>();
		}

		public override bool Initialize() {
			return true;
		}

		/// <summary>
		/// A byte of 128 or more closes the current packet and starts a new one, and smaller bytes
		/// are appended. For example, 0x81 0x05 0x90 0x07 becomes [0x81 0x05] and [0x90 0x07].
		/// Bytes before the first marker form a packet of their own, and empty input gives an empty
		/// list.
		/// </summary>
		private List<List<byte>> Packetize(IList<byte> data) {
			List<List<byte>> convertedData = new List<List<byte>>();
			List<byte> tempList = new List<byte>();

			foreach (byte r in data) {
				if (r >= 128) {
					if (tempList.Count > 0) {
						convertedData.Add(tempList);
					}

					tempList = new List<byte> { r };
				}
				else {
					tempList.Add(r);
				}
			}

			// Flushes the last packet, which no later marker byte would otherwise close.
			if (tempList.Count > 0) {
				convertedData.Add(tempList);
			}

			return convertedData;
		}

		public override void SafeClose() {
		}
		
		public override void SafeOpen() {
		}
		
		public override void SetOption(OutputOption optionName, object value) {
		}

		public override void Write(IList<byte> data) {
			using Lock.Scope scopeLock = _lockObject.EnterScope();
			List<List<byte>> packets = Packetize(data);
			int judgesPacketQueueCount = 0;

			// While the controller is not initialized, the packets are built and then discarded.
			if (_judgesController.IsInitialized) {
				foreach (var packet in packets) {
					_judgesController.SendRawData(packet);

					judgesPacketQueueCount++;
					judgesPacketQueueCount &= 3;
				}
			}
		}
	}
}
