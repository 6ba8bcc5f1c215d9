/*
 * Record that wraps a course id and implements ICourseControl; equality compares only that id.
 */
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.Common;

public record GetCurrentStartReactionsInfo(int CourseId) : ICourseControl;
