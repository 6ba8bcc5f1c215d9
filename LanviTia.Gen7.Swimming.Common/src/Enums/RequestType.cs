/*
 * Five request kinds valued 0 to 4; None is zero, the default.
 */
namespace LanviTia.Gen7.Swimming.Common.Enums;

public enum RequestType
{
    None,
    StartLists,
    EventResults,
    HeatResults,
    TeamScores
}
