// Stand-in for the FTDI class of FTD2XX_NET (FTDI's .NET wrapper of the D2XX USB driver).
// It is a device stand-in with no FTDI device attached: it lists no devices, and opening one
// fails with FT_DEVICE_NOT_FOUND, as the real driver does on a machine without the hardware.
// Only the members this product calls are here.

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER
        }

        /// <summary>
        /// One entry of the driver's device list.
        /// </summary>
        public class FT_DEVICE_INFO_NODE
        {
            public string Description;
            public string SerialNumber;
        }

        public bool IsOpen { get; private set; }

        /// <summary>
        /// No device is attached, so the count is 0.
        /// </summary>
        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = 0;
            return FT_STATUS.FT_OK;
        }

        /// <summary>
        /// Fills the caller's array with the attached devices, of which there are none.
        /// </summary>
        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            return devicelist == null ? FT_STATUS.FT_INVALID_PARAMETER : FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS GetCOMPort(out string ComPortName)
        {
            ComPortName = string.Empty;
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }

        public FT_STATUS Close()
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;
        }
    }
}
