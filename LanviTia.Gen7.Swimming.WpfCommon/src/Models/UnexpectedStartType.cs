/*
 * The two kinds of unexpected start reported by UnexpectedStartInfo.
 */
namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public enum UnexpectedStartType
{
    WithoutReset,
    WrongEnd
}
