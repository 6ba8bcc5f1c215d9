/*
 * Three modes valued 0 to 2; None shows the Disabled resource key and Client shows ThisComputer.
 */
using LanviTia.CommonData.Attributes;

namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum MMAlphaUdpServiceMode
{
    [DisplayString(ResourceKey = "Disabled")]
    None,

    [DisplayString(ResourceKey = "Timer")]
    Timer,

    [DisplayString(ResourceKey = "ThisComputer")]
    Client
}
