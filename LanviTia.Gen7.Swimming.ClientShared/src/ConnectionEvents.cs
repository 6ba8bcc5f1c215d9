/*
 * Positional records with value equality; the firmware one carries three update and reconnect
 * flags.
 */
namespace LanviTia.Gen7.Swimming.ClientShared
{
    public record FirmwareUpdatedEventInfo(bool WasTimerServerUpdated, bool WasTimerReconnectedSuccessfully, bool WasPowerControllerUpdated);
    /// <summary>
    /// Has no members, so any two instances compare equal.
    /// </summary>
    public record SplitsUpdatedInfo();

}
