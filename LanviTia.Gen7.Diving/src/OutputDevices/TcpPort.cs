/*
 * Describes a scoreboard output device reached over TCP. It lists the protocol types it allows and
 * the options it offers, each paired with the kind of value it takes, and exposes them through
 * read-only views created once and cached. It reports that it cannot act as meet management, and
 * its constructor passes the logger to the base class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Sockets;
using Unity.Attributes;
using LanviTia.DeviceEnumerator.Core;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Protocols;
using LanviTia.Gen7.Diving.Common.Properties;

namespace LanviTia.Gen7.Diving.OutputDevices
{
	public class TcpPort : AbstractScoreboardOutputDevice
	{
		/// <summary>
		/// Reported through IsInitialized; it starts false.
		/// </summary>
		private bool _isInitialized;
		private ReadOnlyDictionary<OutputOption, ScoreboardOptionType> _readOnlyOptions;
		private IReadOnlyList<Type> _readOnlyProtocols;

		/// <summary>
		/// Pairs each option with the kind of input it takes; for example, the TcpPort option takes
		/// an IP address.
		/// </summary>
		private readonly Dictionary<OutputOption, ScoreboardOptionType> _options =
			new Dictionary<OutputOption, ScoreboardOptionType>
			{
				{OutputOption.TcpPort, ScoreboardOptionType.IpAddress},
				{OutputOption.PortNumber, ScoreboardOptionType.PortNumber},
				{OutputOption.SocketServer, ScoreboardOptionType.ToggleSwitch}
			};

		/// <summary>
		/// AllowedProtocols exposes these types in this order.
		/// </summary>
		private readonly List<Type> _protocols = new List<Type>
		{
			typeof(NorrevoStandardScoreboardProtocol), typeof(WelvanixEnhancedScoreboardProtocolEncrypted),
			typeof(WelvanixDisplayLinkLeaderboardProtocol), typeof(DaktronicsRtdScoreboardProtocol),
			typeof(OmegaGalacticaScoreboardProtocol)
		};

		/// <summary>
		/// Tells Unity to use this constructor and to supply the logger from the container.
		/// </summary>
		[InjectionConstructor]
		public TcpPort(IMyLoggerFacade logger)
			: base(logger)
		{
		}

		public override string Name { get; } = Resources.TcpPort;

		/// <summary>
		/// The read-only wrapper is built on first access and then reused; it is a view over
		/// _protocols.
		/// </summary>
		public override IReadOnlyList<Type> AllowedProtocols =>
			_readOnlyProtocols ?? (_readOnlyProtocols = new ReadOnlyCollection<Type>(_protocols));

		public override IReadOnlyDictionary<OutputOption, ScoreboardOptionType> Options =>
			_readOnlyOptions ?? (_readOnlyOptions = new ReadOnlyDictionary<OutputOption, ScoreboardOptionType>(_options));

		public override bool IsInitialized => _isInitialized;

		public override void SetOption(OutputOption optionName, object value)
		{
			switch (optionName)
			{
				case OutputOption.TcpPort:
				{
					break;
				}
				case OutputOption.PortNumber:
				{
					break;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only sets the base class's disposed flag; nothing else is released here.
			if (!_isDisposed)
			{
				_isDisposed = true;
			}
		}

		public override IEnumerable<string> GetConnectedDevices(IEnumerable<UsbDeviceInfo> allDevices)
		{
			// Returns null rather than an empty sequence, so callers must check for null before
			// enumerating.
			return null;
		}

		/// <summary>
		/// This device cannot serve as the meet management connection.
		/// </summary>
		public override bool CanBeMeetManagement => false;
	}
}
