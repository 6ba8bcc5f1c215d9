/*
 * Read-only debug switches and numbers for the server; SkipPowerToggle is the only one that can
 * also be written through this interface.
 */
namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface IServerDebugSettings
{
	bool DisableHyTekUsbToUsb { get; }
	bool DisableServerSideSerialInterface { get; }
	int HeartbeatDelay { get; }
	bool LogFullBattery { get; }
	bool LogMMData { get; }
	int MMTimeout { get; }
	bool NodeHeartbeatEnabled { get; }
	bool SkipPowerToggle { get; set; }
	int Version { get; }
}
