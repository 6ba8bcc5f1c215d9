/*
 * Immutable record holding one course's near-end start and far-end splits switches.
 */
using System;

namespace LanviTia.Gen7.Swimming.Common;

public record RaceSettingsForTestingInfo(
    Int32 CourseId,
    Boolean NearEndStart,
    Boolean FarEndSplitsOn);
