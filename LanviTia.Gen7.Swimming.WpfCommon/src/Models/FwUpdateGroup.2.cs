/*
 * Firmware update groups, numbered from zero with None as the default value.
 */
namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public enum FwUpdateGroup
{
    None,
    Client,
    Timer,
    Peripheral
}
