namespace LanviTia.FtdiWrapper
{
    using System;

    /// <summary>
    /// Represents a class that stores FTDI device arrival/removal event args
    /// </summary>
    public class FtdiDeviceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes an instance of FtdiDeviceChangedEventArgs
        /// </summary>
        public FtdiDeviceChangedEventArgs(FtdiDeviceChangeType changeType, string serialNumber, int vid, int pid, int? interfaceNumber)
        {
            // Values are only set here and the setters are private, so the event data never
            // changes after it is raised.
            this.ChangeType = changeType;
            // The serial number is stored as given, with no null or empty check.
            this.SerialNumber = serialNumber;
            this.VID = vid;
            this.PID = pid;
            // A null interface number means none was supplied; a device with one interface may
            // pass null.
            this.InterfaceNumber = interfaceNumber;
        }

        /// <summary>
        /// Gets the FTDI device change type
        /// </summary>
        public FtdiDeviceChangeType ChangeType { get; private set; }

        /// <summary>
        /// Gets the FTDI device serial number
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// Gets the FTDI device VID
        /// </summary>
        public int VID { get; private set; }

        /// <summary>
        /// Gets the FTDI device PID
        /// </summary>
        public int PID { get; private set; }

        /// <summary>
        /// Gets the FTDI device interface number
        /// </summary>
        public int? InterfaceNumber { get; private set; }
    }
}
