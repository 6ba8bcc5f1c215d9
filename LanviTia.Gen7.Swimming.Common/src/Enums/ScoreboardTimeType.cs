/*
 * Five scoreboard time kinds valued 0 to 4; None is zero, the default.
 */
namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum ScoreboardTimeType
{
    None,
    Split,
    Finish,
    StartReaction,
    Removed
}
