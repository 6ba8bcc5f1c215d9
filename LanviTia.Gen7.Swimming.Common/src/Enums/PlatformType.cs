/*
 * Three platforms valued 0 to 2; there is no None, so Windows is zero and the default.
 */
namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum PlatformType
{
    Windows,
    Linux,
    Mac,
}
