/*
 * Record carrying one course id, usable wherever an ICourseControl is expected.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record GetCurrentSwimHeatStatusInfo(int CourseId) : ICourseControl;
