/*
 * Three touch kinds valued 0 to 2; None is zero, the default.
 */
namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum LaneTouchType
{
    None,
    Plus,
    Minus
}
