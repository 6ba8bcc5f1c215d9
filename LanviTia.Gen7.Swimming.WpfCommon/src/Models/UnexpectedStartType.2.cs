/*
 * Kinds of unexpected start, with None at zero as the default value.
 */
namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public enum UnexpectedStartType
{
    None,
    WithoutReset,
    WrongEnd
}
