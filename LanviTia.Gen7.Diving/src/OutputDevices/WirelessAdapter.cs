/*
 * Drives a USB scoreboard adapter over a serial port. SetOption stores a serial number or COM port
 * name. Initialize looks that value up among usable devices, opens the port at 115200 baud with 8
 * data bits, no parity and one stop bit, and sends a reset sequence. After that, Write sends
 * protocol bytes. One lock guards each use of the port, so opening, closing, writing and disposing
 * can't interleave.
 */
using LanviTia.DeviceEnumerator;
using LanviTia.DeviceEnumerator.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Protocols;
using LanviTia.Gen7.Diving.Common.Properties;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Diving.OutputDevices
{
    public class WirelessAdapter : AbstractScoreboardOutputDevice
    {
        #region Constructors

        public WirelessAdapter( ILogger<WirelessAdapter> logger ) : base( logger )
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Serializes every port access in Initialize, SafeOpen, SafeClose, Write and Dispose.
        /// </summary>
        private readonly object _lockObject = new();

        /// <summary>
        /// Created with the adapter and reused throughout. Initialize sets its line settings and
        /// name, and SafeOpen reopens it with whatever was last set.
        /// </summary>
        private readonly SerialPort _outputPort = new();

        private int _channel;

        /// <summary>
        /// Becomes true only after the port opened and the reset bytes were sent. From then on,
        /// Initialize returns true at once.
        /// </summary>
        private bool _isInitialized;

        private int _pan;

        private readonly List<Type> _protocols =
        [
            typeof( WelvanixEnhancedScoreboardProtocol )
        ];

        private ReadOnlyDictionary<OutputOption, ScoreboardOptionType> _readOnlyOptions;

        private IReadOnlyList<Type> _readOnlyProtocols;

        /// <summary>
        /// Options the adapter advertises to callers, each typed as a string.
        /// </summary>
        private readonly Dictionary<OutputOption, ScoreboardOptionType> _options = new()
        {
            {
                OutputOption.ComPort, ScoreboardOptionType.String
            },
            {
                OutputOption.Channel, ScoreboardOptionType.String
            },
            {
                OutputOption.PAN_Id, ScoreboardOptionType.String
            }
        };

        /// <summary>
        /// Holds either a USB serial number or a COM port name, because Initialize matches the
        /// value against both.
        /// </summary>
        private string _serialNumber;

        #endregion

        #region Properties

        /// <summary>
        /// Wraps _protocols on first access and reuses that wrapper afterwards.
        /// </summary>
        public override IReadOnlyList<Type> AllowedProtocols =>
            _readOnlyProtocols ??= new ReadOnlyCollection<Type>( _protocols );

        public override bool CanBeMeetManagement => false;

        public override bool IsInitialized => _isInitialized;

        public override string Name => Resources.WirelessAdapter;

        /// <summary>
        /// Built once on first access, like AllowedProtocols.
        /// </summary>
        public override IReadOnlyDictionary<OutputOption, ScoreboardOptionType> Options =>
            _readOnlyOptions ??= new ReadOnlyDictionary<OutputOption, ScoreboardOptionType>( _options );

        #endregion

        #region Public Methods

        #region Dispose( bool isDisposing )

        /// <summary>
        /// Because of _isDisposed, a repeated call does nothing. The port is closed and disposed
        /// under the lock only when isDisposing is true, but the flag is set in either case.
        /// </summary>
        protected override void Dispose( bool isDisposing )
        {
            if ( !_isDisposed )
            {
                if ( isDisposing )
                {
                    lock ( _lockObject )
                    {
                        if ( _outputPort is not null )
                        {
                            if ( _outputPort.IsOpen )
                            {
                                _outputPort.Close();
                            }

                            _outputPort.Dispose();
                        }
                    }
                }
            }

            _isDisposed = true;
        }

        #endregion

        #region GetConnectedDevices( IEnumerable<UsbDeviceInfo>)

        /// <summary>
        ///     Selects the USB devices that describe themselves as scoreboard adapters.
        /// </summary>
        /// <returns>
        ///     The serial numbers of all connected scoreboard adapters.
        /// </returns>
        public override IEnumerable<string> GetConnectedDevices( IEnumerable<UsbDeviceInfo> allDevices )
        {
            // The match is a case-sensitive substring test on Description. The query is lazy, so
            // devices are filtered only when the caller enumerates the result.
            return allDevices
                   .Where( d => d.Description.Contains( "SCBD Adapter" ) )
                   .Select( s => s.SerialNumber );
        }

        #endregion

        #region Initialize()

        /// <summary>
        ///     Sets the serial port parameters based on the current options before opening it.
        /// </summary>
        public override bool Initialize()
        {
            // This check runs before the lock, so a call after a successful initialization never
            // touches the port.
            if ( _isInitialized )
            {
                return true;
            }

            lock ( _lockObject )
            {
                // The line settings are applied before the port name is set and before Open.
                _outputPort.BaudRate = 115200;
                _outputPort.DataBits = 8;
                _outputPort.Parity   = Parity.None;
                _outputPort.StopBits = StopBits.One;
                // The port is looked up afresh by the serial number or COM port given through
                // SetOption. A null or unmatched value yields no port, and the method returns false.
                var portName = UsbDeviceEnumerator.GetUsableDevices()
                                                  .FirstOrDefault( d => d.SerialNumber == _serialNumber || d.ComPort == _serialNumber )
                                                 ?.ComPort;

                // A null, empty or whitespace name ends the method before any port change, leaving
                // the adapter uninitialized.
                if ( string.IsNullOrWhiteSpace( portName ) )
                {
                    Logger.LogError( "No Adapter Found" );
                    return false;
                }

                // Each expected open failure is logged by its exception name and returns false.
                // _isInitialized stays false, so a later call tries again.
                try
                {
                    _outputPort.PortName = portName;
                    _outputPort.Open();
                }
                catch ( ArgumentException )
                {
                    Logger.LogError( "ArgumentException" );

                    return false;
                }
                catch ( InvalidOperationException )
                {
                    Logger.LogError( "InvalidOperationException" );

                    return false;
                }
                catch ( System.IO.IOException )
                {
                    Logger.LogError( "IOException" );

                    return false;
                }
                catch ( UnauthorizedAccessException )
                {
                    Logger.LogError( "UnauthorizedAccessException" );

                    return false;
                }

                // Must Reset The Wireless Adapter
                byte[] initialization =
                {
                    0x80,
                    0x1f,
                    0x0f,
                    0x03
                };
                // The reset bytes go out once, right after a successful open.
                _outputPort.Write( initialization, 0, initialization.Length );
                // Sleeping while holding the lock makes Write and SafeClose on other threads wait
                // these 100 ms.
                System.Threading.Thread.Sleep( 100 );
            }

            // This is reached only when the port opened and the reset was written.
            _isInitialized = true;

            Logger.LogInformation( "Initialized" );

            return true;
        }

        #endregion

        #region SafeClose()

        /// <summary>
        ///     Closes the serial port if it's open. Otherwise does nothing.
        /// </summary>
        public override void SafeClose()
        {
            lock ( _lockObject )
            {
                // When the port is already closed, nothing happens. The name and line settings
                // stay in place, so SafeOpen can reopen the port without calling Initialize again.
                if ( _outputPort.IsOpen )
                {
                    _outputPort.Close();
                }
            }
        }

        #endregion

        #region SafeOpen()

        /// <summary>
        ///     Opens the serial port with the currently selected settings.
        /// </summary>
        public override void SafeOpen()
        {
            lock ( _lockObject )
            {
                // Open Serial Port
                try
                {
                    // Open failures are logged and swallowed, so the caller gets no result.
                    // _isInitialized is not changed either way.
                    _outputPort.Open();
                }
                catch ( ArgumentException )
                {
                    Logger.LogError( "ArgumentException" );

                    return;
                }
                catch ( InvalidOperationException )
                {
                    Logger.LogError( "InvalidOperationException" );

                    return;
                }
                catch ( System.IO.IOException )
                {
                    Logger.LogError( "IOException" );

                    return;
                }
                catch ( UnauthorizedAccessException )
                {
                    Logger.LogError( "UnauthorizedAccessException" );

                    return;
                }
            }
        }

        #endregion

        #region SetOption( OutputOption, object )

        public override void SetOption( OutputOption optionName, object value )
        {
            // SerialNumber and ComPort both fill the same field, and the value must be a string.
            // Any other option is ignored.
            if ( optionName == OutputOption.SerialNumber || optionName == OutputOption.ComPort )
            {
                _serialNumber = ( string )value;
            }
            else if ( optionName == OutputOption.Channel )
            {
                // The value must be a boxed int. A string such as "11" throws InvalidCastException
                // here, even though Options lists this option as a string.
                _channel = ( int )value;
            }
            else if ( optionName == OutputOption.PAN_Id )
            {
                // Same int requirement as Channel.
                _pan = ( int )value;
            }
        }

        #endregion

        #region Write( IList<byte> )

        public override void Write( IList<byte> data )
        {
            // The data is copied to an array before the lock is taken, so the copy does not happen
            // while the lock is held.
            var bytes = data.ToArray();

            lock ( _lockObject )
            {
                // When the port is closed, the bytes are dropped with no error or log.
                if ( _outputPort is not null && _outputPort.IsOpen )
                {
                    _outputPort.Write( bytes, 0, bytes.Length );
                }
            }
        }

        #endregion

        #endregion
    }
}
