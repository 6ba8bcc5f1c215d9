/*
 * Categories that group devices for firmware updating; None marks a product type outside every
 * group.
 */
namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public enum FwUpdateGroup
{
    Client,
    Peripheral,
    Timer,
    None
}
