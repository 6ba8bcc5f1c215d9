/*
 * Pairs a course id with a Lane model, both read-only.
 */
namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface ISplitInfo
{
	int CourseId { get; }
	LanviTia.Gen7.Swimming.Common.DatabaseModels.Lane Lane { get; }
}
