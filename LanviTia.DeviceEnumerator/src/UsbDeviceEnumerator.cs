using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using LanviTia.DeviceEnumerator.Core;
using Microsoft.Win32;
using System.Text;
using System.Text.RegularExpressions;

namespace LanviTia.DeviceEnumerator
{
    /// <summary>
    /// Combines SetupAPI enumeration of present USB devices and COM port interfaces with FTDIBUS
    /// registry lookups to build one list of typed devices and the COM ports they use. All state is
    /// local to each call apart from the constants and the public regex.
    /// </summary>
    public static class UsbDeviceEnumerator
	{
        // 0x02 is the DIGCF_PRESENT
		private const uint DIGCF_PRESENT = 2;

        // 0x10 is the DIGCF_DEVICEINTERFACE
		private const uint DIGCF_DEVICEINTERFACE = 16;

        // 0x00 is the SPDRP_DEVICEDESC
		private const uint SPDRP_DEVICEDESC = 0;

        // 0x01 is the SPDRP_HARDWAREID
		private const uint SPDRP_HARDWAREID = 1;

        // 0x00000001
		private const uint DICS_FLAG_GLOBAL = 1;

        // 0x00000001
		private const uint DIREG_DEV = 1;

        private static readonly Guid GUID_DEVINTERFACE_USB_DEVICE = new Guid("{A5DCBF10-6530-11D2-901F-00C04FB951ED}");

        /// <summary>
        /// Kept as a string and parsed into a Guid on each call of GetAllCOMPorts.
        /// </summary>
        private const string GUID_DEVINTERFACE_COMPORT = "86E0D1E0-8089-11D0-9CE4-08003E301F73";

		/// <summary>
		/// Access mask passed as samDesired when GetDeviceName opens a device's hardware registry
		/// key.
		/// </summary>
		private const uint KEY_READ = 0x20019;
        /// <summary>
        /// The {0} slot is filled by GetComPortFromRegistry with a "VID_x+PID_y+serial" key name,
        /// so only instance 0000 of that FTDIBUS entry is ever read.
        /// </summary>
        private const string RegBase = "SYSTEM\\CurrentControlSet\\Enum\\FTDIBUS\\{0}\\0000\\Device Parameters";

        /// <summary>
        /// Maps a port letter to its Gen7 board type, ignoring case; any character other than A to
        /// D gives Unknown.
        /// </summary>
        public static UsbDeviceType GetGen7TimerBoarDeviceType(char port)
        {
            switch (port)
            {
                case 'A':
                case 'a':
                    return UsbDeviceType.Gen7TimerBoardA;
                    
                case 'B':
                case 'b':
                    return UsbDeviceType.Gen7TimerBoardB;
                    
                case 'C':
                case 'c':
                    return UsbDeviceType.Gen7TimerBoardC;
                    
                case 'D':
                case 'd':
                    return UsbDeviceType.Gen7TimerBoardD;
                    
                default:
                    return UsbDeviceType.Unknown;
            }
        }

        /// <summary>
        /// Builds the result in three blocks, in this order: the FTDI devices that keep their own
        /// entry, then four synthesized per-port entries for each Gen7 board, then every COM port
        /// that no FTDI device claimed. COM ports are claimed by removing them from comPorts as
        /// FTDI devices find their port in the registry.
        /// </summary>
        public static IList<UsbDeviceInfo> GetUsableDevices()
        {
            var devices = GetUSBDevices();
            var comPorts =GetAllCOMPorts();

            // Contains is an ordinal, case-sensitive test, so only IDs that carry the upper-case
            // vendor marker are kept.
            var ftdiDevices = devices.Where(d => d.DeviceID.Contains("VID_0403")).ToList();
            // Collects the per-port entries created for Gen7 boards; they are appended only after
            // the loop has finished with ftdiDevices.
            List<UsbDeviceInfo> gen7UsbBoard = new List<UsbDeviceInfo>();
            // Holds entries to drop from ftdiDevices after the loop: Gen7 parents, which are
            // replaced by their port entries, and IDs the regex does not match.
            var newDevices = new List<UsbDeviceInfo>();
            
            foreach (var device in ftdiDevices)
            {
                // The pattern is not anchored, so it matches anywhere in the ID; for
                // "USB\VID_0403&PID_6011\7K000001" it yields VID "0403", PID "6011" and Serial
                // "7K000001".
                Match m = FtdiDeviceString.Match(device.DeviceID);
                if (m.Success)
                {
                    var vid = m.Groups["VID"].Value;
                    var pid = m.Groups["PID"].Value;
                    var serial = m.Groups["Serial"].Value;

                    // Allways set SerialNumber, also for Gen7Board -> for programming
                    device.SerialNumber = serial;

                       // Überprüfungen erfolgen von spezifisch nach allgemein!
                        // Gen7 Timerz Board (Standalone)
                        // Diamond Boxen (1-5)

                        // Gen 7 Device?
                    if (pid == "6011")
                    {
                        // Each Gen7 board becomes four entries, one per port letter, all sharing
                        // the parent's DeviceID.
                        var gen7Ports = new List<char>() { 'A', 'B', 'C', 'D' };
                        // The index i is needed as well as the letter because the fallback key
                        // numbers ports from 1.
                        for (int i = 0; i < gen7Ports.Count; i++)
                        {
                            var port = gen7Ports[i];

                            // Get com port from registry ----
                                // e.g. Gen7 KGU with Serial Number 7K000001 -> reg path: USB\VID_0403+PID_6011+7K000001D
                            string comPort = GetComPortFromRegistry(vid, pid, serial + port);

                            // Not every gen7 device follows the schema above. Some of them have a slightly other entry in the directory. -> try it again
                            //                                                 e.g. 7V0000051&6  USB\VID_0403+PID_6011+7V0000051&6
                            if( string.IsNullOrWhiteSpace(comPort) )
                            {
                                // For port C (i = 2) the fallback key ends in "{serial}&3"; if
                                // this lookup also finds nothing, comPort stays null and the entry
                                // has no port.
                                string serial2 = $"{serial}&{i+1}";
                                comPort = GetComPortFromRegistry(vid, pid, serial2);
                            }

                            // Claiming the port here stops it from reappearing as a plain ComPort
                            // entry at the end; a null or blank port is ignored.
                            RemoveComPortFromList(comPort, comPorts);

                            //Set Serial number for each port

                            string gen7DeviceName = "Gen7 Timer Board";
                            // The prefix test is case-sensitive, and the same "7K" prefix on a
                            // non-6011 device instead selects UsbDiamondBox3 below, because the
                            // PID check runs first.
                            if (serial.StartsWith("7K"))
                            {
                                gen7DeviceName = "Gen7 Timer KGU";
                            }

                            // Neues Element erstellen für ein Gen7 Device
                            gen7UsbBoard.Add(
                                new UsbDeviceInfo(device.DeviceID, $"{gen7DeviceName} {port}")
                                {
                                    ComPort = comPort,
                                    UsbDeviceType = GetGen7TimerBoarDeviceType(port),
                                    SerialNumber = serial + port
                                });
                        }

                        // The parent is queued for removal, and continue skips the single-port
                        // lookup and the prefix switch.
                        newDevices.Add(device);
                        continue;
                    }


                    //vid_0403&pid_6001
                    // 1. Get port from registry
                    var port2 = GetComPortFromRegistry(vid, pid, serial + "A");
                    // Devices other than Gen7 boards look up only the "A" interface key; a missing
                    // key leaves ComPort null and claims nothing.
                    device.ComPort = port2;
                    RemoveComPortFromList(port2, comPorts);

                    // Substring(0, 2) throws ArgumentOutOfRangeException when the serial has fewer
                    // than two characters, including the empty serial the regex allows; the catch
                    // turns that into Unknown.
                    try
                    {
                        // Prefixes are compared case-sensitively; a prefix not listed reaches
                        // default and leaves UsbDeviceType as it already was.
                        switch (serial.Substring(0, 2))
                        {
                            // deprecated DA Serial-No {DA123456, DA023456, DA013456, ... DA003456, DA000123, ... DA000023, DA000013, ... DA000003}
                            case "DA":  // AuroraZ, AuroraB
                            {
                                device.UsbDeviceType = UsbDeviceType.UsbSlimTimerZImpulsverzoegerung;
                                break;
                            }

                            // deprecated DJ Serial-No in {DJxxx21, DJxxx31, DJxxx41, DJxxx51}
                            case "DJ":  // AuroraSlim
                            {
                                device.UsbDeviceType = UsbDeviceType.UsbSlimTimer;
                                break;
                            }
                            

                            // deprecated SE Serial-No in {SE101123, ... SE999123, SE011123, ... SE099123, SE001123, ... SE009123, SE101323, ... SE999323, SE001323, ... SE009323}
                            case "SE":  //Aurora320, Aurora3200, Varia, UltraFlash, ElrofIsi
                            {
                                device.UsbDeviceType = UsbDeviceType.UsbSlimTimerInternalSwitch;
                                break;
                            }
                            
                            // deprecated UU UsbSlimTimerInternalSwitchWithMagicEye
                            case "UU":  //Quarz, QuarzWithMagicEye, Aurora1254
                            {
                                device.UsbDeviceType = UsbDeviceType.UsbSlimTimerInternalSwitchWithMagicEye;
                                break;
                            }

                            case "PT":
                                    device.UsbDeviceType = UsbDeviceType.UsbSlimTimerPhotoZelle;
                                    break;

                            // Inverso Slim series : Schlitz, Arctic, Kiel, Inverso Slim
                            case "U4":
                                device.UsbDeviceType = UsbDeviceType.UsbSlimTimerInverso;
                                break;

                            // Diamonds 1-3 series: Diamond Export, Diamond T1/T2, Diamond T2 Plus
                            case "MS":
                                device.UsbDeviceType = UsbDeviceType.UsbDiamondBox1;
                                break;

                            // Diamond series: Diamond Export, Diamond T2, Diamond T2 Plus
                            case "7M":
                                device.UsbDeviceType = UsbDeviceType.UsbDiamondBox2;
                                break;

                            // Diamond series: Diamond Export, Diamond T2, Diamond T2 Plus
                            case "7K":
                                device.UsbDeviceType = UsbDeviceType.UsbDiamondBox3;
                                break;

                            // Diamond series: Diamond Export, Diamond T2, Diamond T2 Plus
                            case "7S":
                                device.UsbDeviceType = UsbDeviceType.UsbDiamondBox4;
                                break;

                            // Diamond series: Diamond Export, Diamond T2, Diamond T2 Plus
                            case "MT":
                            // Both prefixes select the same type.
                            case "MI":
                                device.UsbDeviceType = UsbDeviceType.UsbDiamondBox5;
                                break;

                            default:
                                break;

                        }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        device.UsbDeviceType = UsbDeviceType.Unknown;
                    }
                }
                else
                {
                    // FTDI IDs that the regex cannot parse get no type or serial and are dropped
                    // from the result.
                    newDevices.Add(device);
                }
            }

            // Removal happens after the foreach because ftdiDevices cannot be changed while it is
            // being enumerated.
            for (int i = 0; i < newDevices.Count; i++)
            {
                UsbDeviceInfo newDevice = newDevices[i];
                ftdiDevices.Remove(newDevice);
            }
            // Gen7 port entries follow the remaining single-port devices.
            ftdiDevices.AddRange(gen7UsbBoard);

            // Whatever is left in comPorts was claimed by no FTDI device, so it is reported with
            // the ComPort type and its own ID, description and port.
            foreach (var comPort in comPorts)
            {
                var newDevice = new UsbDeviceInfo(comPort.DeviceID, comPort.Description)
                {
                    UsbDeviceType = UsbDeviceType.ComPort,
                    ComPort = comPort.ComPort
                };

                ftdiDevices.Add(newDevice);
            }

            // The returned list is the filtered ftdiDevices list, extended in place.
            return ftdiDevices;
        }

        /// <summary>
        /// Matches "USB\VID_hhhh&amp;PID_hhhh\" and captures the serial as word characters and
        /// '&amp;'; the serial may be empty. The literal parts are matched case-sensitively.
        /// </summary>
        public static Regex FtdiDeviceString =
            new Regex(@"USB\\VID_(?<VID>[0-9a-fA-F]{4})&PID_(?<PID>[0-9a-fA-F]{4})\\(?<Serial>[\w&]*)",
                RegexOptions.Compiled | RegexOptions.CultureInvariant);
 

        /// <summary>
        /// Removes only the first entry whose ComPort is equal to the given string (ordinal
        /// comparison); a blank port or a port with no match leaves the list unchanged.
        /// </summary>
        private static void RemoveComPortFromList(string comPort, List<UsbDeviceInfo> comPorts)
        {
            if (!string.IsNullOrWhiteSpace(comPort))
            {
                var matchingDevice = comPorts.FirstOrDefault(c => c.ComPort == comPort);
                if (matchingDevice != null)
                {
                    var removed = comPorts.Remove(matchingDevice);
                    if (!removed)
                    {
                        Console.WriteLine("could not remove");
                    }
                }
            }
        }

        /// <summary>
        /// Reads a registry-based device property as text into the StringBuilder; used only for the
        /// device description of COM ports.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool SetupDiGetDeviceRegistryProperty(
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA deviceInfoData,
            uint property,
            out UInt32 propertyRegDataType,
            StringBuilder propertyBuffer,
            uint propertyBufferSize,
            out UInt32 requiredSize);

        /// <summary>
        /// Returns a device information set handle that must be released with
        /// SetupDiDestroyDeviceInfoList, which both enumeration methods do in finally.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetClassDevs", SetLastError = true)]
        private static extern IntPtr SetupDiGetClassDevs(ref Guid gClass, UInt32 iEnumerator, IntPtr hParent,
            UInt32 nFlags);

        /// <summary>
        /// Returns false once MemberIndex passes the last device, which ends both enumeration
        /// loops.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiEnumDeviceInfo")]
        private static extern bool SetupDiEnumDeviceInfo(IntPtr DeviceInfoSet, int MemberIndex,
            [In] [Out] ref SP_DEVINFO_DATA DeviceInterfaceData);

        [DllImport("setupapi.dll", EntryPoint = "SetupDiDestroyDeviceInfoList")]
        private static extern int SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        /// <summary>
        /// Field order and types follow the native layout; cbSize must hold the marshalled size
        /// before each enumeration call, and devInst is what CM_Get_Device_ID reads.
        /// </summary>
        internal struct SP_DEVINFO_DATA
        {
            public UInt32 cbSize;
            public Guid classGuid;
            public UInt32 devInst;
            public IntPtr reserved;
        }

        /// <summary>
        /// Opens a device's registry key; the returned handle is closed with RegCloseKey.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr SetupDiOpenDevRegKey(IntPtr hDeviceInfoSet,
            ref SP_DEVINFO_DATA deviceInfoData,
            UInt32 scope,
            UInt32 hwProfile,
            UInt32 parameterRegistryValueKind,
            UInt32 samDesired);

        /// <summary>
        /// lpcbData is a size in bytes going in and the size written coming out.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExW",
            CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int RegQueryValueEx(
            IntPtr hKey,
            string lpValueName,
            Int32 lpReserved,
            out UInt32 lpType,
            StringBuilder lpData,
            ref UInt32 lpcbData);

        [DllImport("advapi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int RegCloseKey(IntPtr hKey);


        /// <summary>
        /// bufferLen counts characters, and the returned status code is not used by GetHardwareId.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "CM_Get_Device_ID", CharSet = CharSet.Auto)]
        private static extern int CM_Get_Device_ID(UInt32 dnDevInst, IntPtr buffer, int bufferLen, int flags);

        /// <summary>
        /// Lists every present device in the USB device interface class, taking the ID from the
        /// device instance and the description from the bus-reported property. A failed set handle
        /// throws; an exception inside the loop is written to the console and makes the method
        /// return null, and the set is destroyed in both cases.
        /// </summary>
        private static List<UsbDeviceInfo> GetUSBDevices()
        {
            // A local copy is needed because a static readonly field cannot be passed by ref.
            Guid guid = new Guid(GUID_DEVINTERFACE_USB_DEVICE.ToString());

            var deviceInfoSet = SetupDiGetClassDevs(
                ref guid,
                0,
                IntPtr.Zero,
                DIGCF_DEVICEINTERFACE | DIGCF_PRESENT);

            if (deviceInfoSet == IntPtr.Zero)
            {
                throw new Exception("Failed to get device information set for the USB Devices");
            }

            try
            {
                var deviceList = new List<UsbDeviceInfo>();
                int index = 0;

                while (true)
                {
                    var deviceInfoData = new SP_DEVINFO_DATA();
                    // A fresh struct with cbSize set is created for each index, as the enumeration
                    // call requires.
                    deviceInfoData.cbSize = (uint)Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
                    bool success = SetupDiEnumDeviceInfo(deviceInfoSet, index, ref deviceInfoData);
                    if (!success)
                    {
                        break;
                    }

                    var deviceInfo = new UsbDeviceInfo(
						GetHardwareId(deviceInfoSet, deviceInfoData),
                        GetBusDeviceDescription(deviceInfoSet, deviceInfoData));
                    deviceList.Add(deviceInfo);

                    index++;
                }

                return deviceList;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }

            // Reached only when the loop threw, so callers get null instead of a partial list.
            return null;
        }


        /// <summary>
        /// Returns a property as raw bytes; propertyType receives its type and requiredSize the
        /// byte count.
        /// </summary>
        [DllImport("setupapi.dll", EntryPoint = "SetupDiGetDevicePropertyW", SetLastError = true)]
        private static extern bool SetupDiGetDeviceProperty(
            IntPtr deviceInfoSet,
            ref SP_DEVINFO_DATA DeviceInfoData,
            ref DEVPROPKEY propertyKey,
            out UInt64 propertyType,
            IntPtr propertyBuffer,
            int propertyBufferSize,
            out int requiredSize,
            uint flags);

        internal struct DEVPROPKEY
        {
            public Guid fmtid;
            public uint pid;
        }
        /// <summary>
        /// Requests the bus-reported description into a 1000-byte unmanaged buffer and decodes
        /// requiredSize bytes of it as UTF-16. The call's return value is ignored, so the result
        /// rests on requiredSize alone, and the property must fit in the 1000 bytes for the copy to
        /// succeed. For example "ABC" with its terminator is 8 bytes, decodes to "ABC\0", and the
        /// Replace leaves "ABC".
        /// </summary>
        private static String GetBusDeviceDescription(IntPtr hDeviceInfoSet, SP_DEVINFO_DATA deviceInfoData)
        {
            ulong propertyType;
            int requiredSize;

            Byte[] byteArr = new Byte[1000];

            var propertyBuffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Byte)) * byteArr.Length);

            DEVPROPKEY DEVPKEY_Device_BusReportedDeviceDesc = new DEVPROPKEY()
            {
                fmtid = new Guid(0x540b947e, 0x8b40, 0x45bc, 0xa8, 0xa2, 0x6a, 0x0b, 0x89, 0x4c, 0xbd, 0xa2),
                pid = 4
            };
            SetupDiGetDeviceProperty(hDeviceInfoSet, ref deviceInfoData, ref DEVPKEY_Device_BusReportedDeviceDesc, out propertyType, propertyBuffer, byteArr.Length, out requiredSize, 0);

            Marshal.Copy(propertyBuffer, byteArr, 0, requiredSize);
            Marshal.FreeHGlobal(propertyBuffer);

            var description = Encoding.Unicode.GetString(byteArr, 0, requiredSize).Replace("\0", string.Empty);

            return description;
        }


        /// <summary>
        /// Reads the device description into a 256-character builder; the same variable passes the
        /// buffer size in and receives the required size out. A false result throws, and the
        /// exception leaves GetAllCOMPorts, which has no catch.
        /// </summary>
        private static String GetDeviceDescription(IntPtr hDeviceInfoSet, SP_DEVINFO_DATA deviceInfoData)
        {
            StringBuilder descr = new StringBuilder(256);

            UInt32 dataType;
            UInt32 propertyBufferSize = (uint)descr.Capacity;

            bool result = SetupDiGetDeviceRegistryProperty(
				hDeviceInfoSet,
                ref deviceInfoData,
                SPDRP_DEVICEDESC,
                out dataType,
                descr,
                propertyBufferSize,
                out propertyBufferSize);

            if (!result)
                throw new Exception("Can not read registry value PortName for device " + deviceInfoData.classGuid.ToString());
            
            return descr.ToString();
        }

        /// <summary>
        /// Opens the device's hardware registry key in global scope and reads its "PortName" value.
        /// The key is closed in finally even when the read fails, and both a zero handle and a
        /// nonzero query result throw.
        /// </summary>
        private static String GetDeviceName(IntPtr pDevInfoSet, SP_DEVINFO_DATA deviceInfoData)
        {
            IntPtr hDeviceRegistryKey = SetupDiOpenDevRegKey(pDevInfoSet,
                ref deviceInfoData,
                DICS_FLAG_GLOBAL,
                0,
                DIREG_DEV,
                KEY_READ);

            if (hDeviceRegistryKey == IntPtr.Zero)
                throw new Exception("Failed to open a registry key for device-specific configuration information");

            StringBuilder portName = new StringBuilder(256);

            try
            {
                UInt32 lpRegKeyType;
                UInt32 lPortNameBufferSize = (uint)portName.Capacity;

                int queryPortNameFromDeviceRegistryResult = RegQueryValueEx(
					hDeviceRegistryKey,
                    "PortName",
                    0,
                    out lpRegKeyType,
                    portName,
                    ref lPortNameBufferSize);

                if (queryPortNameFromDeviceRegistryResult != 0)
                    throw new Exception("Can not read registry value PortName for device " + deviceInfoData.classGuid.ToString());
            }
            finally
            {
                RegCloseKey(hDeviceRegistryKey);
            }

            return portName.ToString();
        }

		private static string GetHardwareId(IntPtr hDeviceInfoSet, SP_DEVINFO_DATA deviceInfoData)
		{
			// 201 characters are reserved for the ID. Its return code is ignored, and the text is read
			// back with the platform default character set.
			const int MAX_DEV_LEN = 200 + 1;
			// On a Unicode system this is 201 × 2 = 402 bytes.
			var ptrDeviceIdentifier = Marshal.AllocHGlobal(MAX_DEV_LEN * Marshal.SystemDefaultCharSize);
			var hardwareId = string.Empty;

			try
			{
				CM_Get_Device_ID(deviceInfoData.devInst, ptrDeviceIdentifier, MAX_DEV_LEN, 0);
				// Reads characters up to the first nul in the buffer.
				hardwareId = Marshal.PtrToStringAuto(ptrDeviceIdentifier);
			}
			finally
			{
				Marshal.FreeHGlobal(ptrDeviceIdentifier);
			}

			return hardwareId;
		}

        /// <summary>
        /// Enumerates present COM port interfaces and records each one's ID, registry description
        /// and port name. Any failure propagates to the caller, while finally still destroys the
        /// set.
        /// </summary>
        private static List<UsbDeviceInfo> GetAllCOMPorts()
        {
            var guid = new Guid(GUID_DEVINTERFACE_COMPORT);

            var deviceInfoSet = SetupDiGetClassDevs(
                ref guid,
                0,
                IntPtr.Zero,
                DIGCF_DEVICEINTERFACE | DIGCF_PRESENT);

            if (deviceInfoSet == IntPtr.Zero)
            {
                throw new Exception("Failed to get device information set for the COM ports");
            }

            try
            {
                var deviceList = new List<UsbDeviceInfo>();
                int index = 0;

                while (true)
                {
                    var deviceInfoData = new SP_DEVINFO_DATA();
                    deviceInfoData.cbSize = (uint)Marshal.SizeOf(typeof(SP_DEVINFO_DATA));
                    bool success = SetupDiEnumDeviceInfo(deviceInfoSet, index, ref deviceInfoData);
                    if (!success)
                    {
                        break;
                    }

                    var deviceInfo = new UsbDeviceInfo(
						GetHardwareId(deviceInfoSet, deviceInfoData),
                        GetDeviceDescription(deviceInfoSet, deviceInfoData))
                    {
                        ComPort = GetDeviceName(deviceInfoSet, deviceInfoData)
                    };
                    deviceList.Add(deviceInfo);

                    index++;
                }

                return deviceList;
            }
            finally
            {
                SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }
        }

        /// <summary>
        /// Reads PortName from the FTDIBUS key that GetUsableDevices derives from the parsed USB
        /// ID. The parts are joined with '+', so vid "0403", pid "6001" and serial "AB12A" give the
        /// key name "VID_0403+PID_6001+AB12A". A missing key or value gives null, and a value that
        /// is not a string makes the cast throw InvalidCastException.
        /// </summary>
        private static string GetComPortFromRegistry(string vid, string pid, string serial)
        {

            var dr = $"VID_{vid}+PID_{pid}+{serial}";
            var regDevPath = string.Format(RegBase, dr);
            var rkEnum = Registry.LocalMachine.OpenSubKey(regDevPath);

            var port = rkEnum?.GetValue("PortName");

            return (string)port;
        }
    }
}
