/*
 * Immutable record holding one course id; two instances are equal when their ids match.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record GetCurrentEventHeatInfo(int CourseId) : ICourseControl;
