using System;
using System.ComponentModel.DataAnnotations;

namespace LanviTia.Gen7.Swimming.Common.Enums;

/// <summary>
/// Each value is its own bit so adjustments combine, e.g. Disqualified | NoShow = 5; stored as 16
/// bits.
/// </summary>
[Flags]
public enum PlaceAdjustmentFlags : UInt16
{
    None = 0,

    Disqualified = (1 << 0),

    Exhibition = (1 << 1),

    NoShow = (1 << 2),

    DeclaredFalseStart = (1 << 3),

    DidNotFinish = (1 << 4),
    // Adjustments the server accepts without changing the lane's own flags.
    Backup = (1 << 5),
    Scratch = (1 << 6),
    Exempt = (1 << 7),
    NoSwim = (1 << 8),
    // Adjustments the race screen ignores.
    Paid = (1 << 9),
    Penalty = (1 << 10)
}
