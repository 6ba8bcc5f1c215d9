/*
 * One-byte bit flags that can be combined: A, B and C are 1, 2 and 4, AllWired is their union 7,
 * and All adds W (8) for 15.
 */
using System;

namespace LanviTia.Gen7.Swimming.Common.Enums;

[Flags]
public enum ScoreboardOutputFlag : byte
{
    None = 0b00000000,
    OutputA = 0b00000001,
    OutputB = 0b00000010,
    OutputC = 0b00000100,
    OutputW = 0b00001000,
    AllWired = 0b00000111,
    All = 0b00001111
}
