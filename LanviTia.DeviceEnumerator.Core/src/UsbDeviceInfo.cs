namespace LanviTia.DeviceEnumerator.Core
{
	public class UsbDeviceInfo
	{
		/// <summary>
		/// Sets only the ID and description; ComPort, SerialNumber and UsbDeviceType keep their
		/// defaults (null, null, Unknown) until assigned.
		/// </summary>
		public UsbDeviceInfo(string deviceID, string description)
		{
			DeviceID = deviceID;
			Description = description;
		}

		public string DeviceID { get; set; }
		public string Description { get; set; }
		public string ComPort { get; set; }
		public UsbDeviceType UsbDeviceType { get; set; }

		public string SerialNumber { get; set; }
	}

	public enum UsbDeviceType
	{
		/// <summary>
		/// Being first, Unknown has value zero and is the default for any unassigned UsbDeviceType.
		/// </summary>
		Unknown,
		InterfaceHub,
		SerialExtender,
		WirelessAdapter,
		UsbToUsb,
		ComPort,
		Gen7TimerBoardA,
		Gen7TimerBoardB,
		Gen7TimerBoardC,
		Gen7TimerBoardD,
		Usb485Cable,
		WirelessTabletop,
		Gen7MeetManagement,
		Gen7TestKgu,
		Gen7Starter,
		MultiInterface,
		ProductionTester,
		/// <summary>
		/// Single-port FTDI timing boxes, told apart by the first two letters of the serial
		/// number (see UsbDeviceEnumerator.GetUsableDevices).
		/// </summary>
		UsbSlimTimerZImpulsverzoegerung,
		UsbSlimTimer,
		UsbSlimTimerInternalSwitch,
		UsbSlimTimerInternalSwitchWithMagicEye,
		UsbSlimTimerPhotoZelle,
		UsbSlimTimerInverso,
		UsbDiamondBox1,
		UsbDiamondBox2,
		UsbDiamondBox3,
		UsbDiamondBox4,
		/// <summary>
		/// Values are implicit and sequential, so inserting a member anywhere but the end renumbers
		/// every member after it.
		/// </summary>
		UsbDiamondBox5
	}
}
