/*
 * Three plug states valued 0 to 2; NoPlug is zero, the default.
 */
namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum PlugState
{
    NoPlug,
    RightPlug,
    WrongPlug
}
