/*
 * Names EEPROM offsets as ushort values, with None as zero for no address.
 */
namespace LanviTia.Gen7.Swimming.Common.Helpers;

public enum EepromAddress : ushort
{
	None = 0,
	SerialNumber = 0x1448,
	PCBVersion = 0x144B,
	HardwareBuildVersion = 0x144E
}
