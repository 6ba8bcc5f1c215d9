/*
 * Bindable set of optional identification strings for a unit's hardware: MAC addresses, hardware
 * revisions, serial numbers, SATA drive model and serial, and XBee radio details. Every property
 * is a plain string passed through the base class's SetProperty with no parsing or validation.
 * Every backing field starts as null. ToString renders all fifteen values as labelled lines.
 */
namespace LanviTia.Gen7.Swimming.Common.OtherModels
{
    using BaseClasses;
    using JetBrains.Annotations;

    public class ProductionLogData : ModelBase
    {
        private string _bluetoothMacAddress;
        private string _ethernetMacAddress;
        /// <summary>
        /// Revisions are kept as strings, so whatever format the caller supplies is stored as is,
        /// without normalisation.
        /// </summary>
        private string _powerControllerHardwareRev;
        private string _sataModelNumber;
        private string _sataSerialNumber;
        private string _scoreboardControllerHardwareRev;
        private string _scoreboardControllerSerialNumber;
        private string _timingControllerHardwareRev;
        private string _timingControllerSerialNumber;
        private string _trdxHardwareRev;
        private string _trdxSerialNumber;
        private string _wiFiMacAddress;
        private string _xBeeFirmwareRev;
        private string _xBeeHardwareRev;
        private string _xBeeMacAddress;

        /// <summary>
        /// CanBeNull is a JetBrains code-analysis annotation that tells analyzers and callers to
        /// expect null. It has no effect at run time.
        /// </summary>
        [CanBeNull]
        public string BluetoothMacAddress
        {
            get { return _bluetoothMacAddress; }
            set { SetProperty(ref _bluetoothMacAddress, value); }
        }

        [CanBeNull]
        public string EthernetMacAddress
        {
            get { return _ethernetMacAddress; }
            set { SetProperty(ref _ethernetMacAddress, value); }
        }

        [CanBeNull]
        public string PowerControllerHardwareRev
        {
            get { return _powerControllerHardwareRev; }
            set { SetProperty(ref _powerControllerHardwareRev, value); }
        }

        /// <summary>
        /// The SATA pair is declared between the power and scoreboard controller entries but is
        /// printed after the Trdx entries in ToString.
        /// </summary>
        [CanBeNull]
        public string SataModelNumber
        {
            get { return _sataModelNumber; }
            set { SetProperty(ref _sataModelNumber, value); }
        }

        /// <summary>
        /// Setters store empty or whitespace values unchanged, because no trimming happens here.
        /// </summary>
        [CanBeNull]
        public string SataSerialNumber
        {
            get { return _sataSerialNumber; }
            set { SetProperty(ref _sataSerialNumber, value); }
        }

        [CanBeNull]
        public string ScoreboardControllerHardwareRev
        {
            get { return _scoreboardControllerHardwareRev; }
            set { SetProperty(ref _scoreboardControllerHardwareRev, value); }
        }

        [CanBeNull]
        public string ScoreboardControllerSerialNumber
        {
            get { return _scoreboardControllerSerialNumber; }
            set { SetProperty(ref _scoreboardControllerSerialNumber, value); }
        }

        [CanBeNull]
        public string TimingControllerHardwareRev
        {
            get { return _timingControllerHardwareRev; }
            set { SetProperty(ref _timingControllerHardwareRev, value); }
        }

        [CanBeNull]
        public string TimingControllerSerialNumber
        {
            get { return _timingControllerSerialNumber; }
            set { SetProperty(ref _timingControllerSerialNumber, value); }
        }

        [CanBeNull]
        public string TrdxHardwareRev
        {
            get { return _trdxHardwareRev; }
            set { SetProperty(ref _trdxHardwareRev, value); }
        }

        [CanBeNull]
        public string TrdxSerialNumber
        {
            get { return _trdxSerialNumber; }
            set { SetProperty(ref _trdxSerialNumber, value); }
        }

        [CanBeNull]
        public string WiFiMacAddress
        {
            get { return _wiFiMacAddress; }
            set { SetProperty(ref _wiFiMacAddress, value); }
        }

        [CanBeNull]
        public string XBeeFirmwareRev
        {
            get { return _xBeeFirmwareRev; }
            set { SetProperty(ref _xBeeFirmwareRev, value); }
        }

        [CanBeNull]
        public string XBeeHardwareRev
        {
            get { return _xBeeHardwareRev; }
            set { SetProperty(ref _xBeeHardwareRev, value); }
        }

        [CanBeNull]
        public string XBeeMacAddress
        {
            get { return _xBeeMacAddress; }
            set { SetProperty(ref _xBeeMacAddress, value); }
        }

        /// <summary>
        /// Builds one "Name: value" entry per property, joined by a comma and CRLF, with no
        /// separator after the last entry. A null property adds empty text because string
        /// concatenation treats null as empty, so an unset BluetoothMacAddress yields
        /// "BluetoothMacAddress: ,".
        /// </summary>
        public override string ToString()
        {
            // The labels are written out by hand rather than taken from nameof, so renaming a
            // property leaves its label unchanged.
            return "BluetoothMacAddress: " + BluetoothMacAddress + ",\r\n" +
                   "EthernetMacAddress: " + EthernetMacAddress + ",\r\n" +
                   "PowerControllerHardwareRev: " + PowerControllerHardwareRev + ",\r\n" +
                   "ScoreboardControllerHardwareRev: " + ScoreboardControllerHardwareRev + ",\r\n" +
                   "ScoreboardControllerSerialNumber: " + ScoreboardControllerSerialNumber + ",\r\n" +
                   "TimingControllerHardwareRev: " + TimingControllerHardwareRev + ",\r\n" +
                   "TimingControllerSerialNumber: " + TimingControllerSerialNumber + ",\r\n" +
                   "TrdxHardwareRev: " + TrdxHardwareRev + ",\r\n" +
                   "TrdxSerialNumber: " + TrdxSerialNumber + ",\r\n" +
                   "SataModelNumber: " + SataModelNumber + ",\r\n" +
                   "SataSerialNumber: " + SataSerialNumber + ",\r\n" +
                   "WiFiMacAddress: " + WiFiMacAddress + ",\r\n" +
                   "XBeeFirmwareRev: " + XBeeFirmwareRev + ",\r\n" +
                   "XBeeHardwareRev: " + XBeeHardwareRev + ",\r\n" +
                   "XBeeMacAddress: " + XBeeMacAddress;
        }
    }
}
