/*
 * Record pairing a course id with a Lane; its equality uses Lane's Equals.
 */
using LanviTia.Gen7.Swimming.Common.DatabaseModels;

namespace LanviTia.Gen7.Swimming.Common
{
    public record DqNoShowExhibChangedInfo(int CourseId, Lane Lane);
}
