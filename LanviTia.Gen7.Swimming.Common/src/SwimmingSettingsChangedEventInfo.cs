/*
 * Record pairing a settings id with three booleans: wireless, beeper and hardware reconfiguration.
 */
namespace LanviTia.Gen7.Swimming.Common;

public record SwimmingSettingsChangedEventInfo(int SwimmingSettingsId, bool HasWirelessUpdated, bool HasBeeperUpdated,
    bool ReconfigureHardware);
