/*
 * Record of a course id plus Includes strings; params lets callers leave them out, which yields an
 * empty array, and record equality compares that array by reference.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record GetCurrentSwimHeatInfo(int CourseId, params string[] Includes) : ICourseControl;
