/*
 * Exposes a CourseId that can be set only during object initialization.
 */
namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface ICourseControl
{
	int CourseId { get; init; }
}
