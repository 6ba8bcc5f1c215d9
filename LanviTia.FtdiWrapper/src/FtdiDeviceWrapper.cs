namespace LanviTia.FtdiWrapper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FTD2XX_NET;

    /// <summary>
    /// Represents a class that wraps the FTDI D2XX driver's device list
    /// </summary>
    public static class FtdiDeviceWrapper
    {
        /// <summary>
        /// Gets the FTDI devices the driver sees now; empty when there are none or the driver fails
        /// </summary>
        public static IReadOnlyList<FTDI.FT_DEVICE_INFO_NODE> GetDeviceList()
        {
            var ftdi = new FTDI();
            uint deviceCount = 0;

            if (ftdi.GetNumberOfDevices(ref deviceCount) != FTDI.FT_STATUS.FT_OK || deviceCount == 0)
            {
                return Array.Empty<FTDI.FT_DEVICE_INFO_NODE>();
            }

            var devices = new FTDI.FT_DEVICE_INFO_NODE[deviceCount];

            if (ftdi.GetDeviceList(devices) != FTDI.FT_STATUS.FT_OK)
            {
                return Array.Empty<FTDI.FT_DEVICE_INFO_NODE>();
            }

            // The driver leaves an entry empty when a device goes away between the count and the list.
            return devices.Where(d => d != null).ToList();
        }
    }
}
