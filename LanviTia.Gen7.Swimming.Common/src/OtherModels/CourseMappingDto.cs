/*
 * Holds one course's mapping as an immutable record: near and far end segment ids, lane count,
 * validity flags and mapping errors, all set through init accessors. PrintMembers and ToString
 * build its text form with every property in alphabetical order, while the debugger view shows
 * only the two segment ids.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using JetBrains.Annotations;
namespace LanviTia.Gen7.Swimming.Common.OtherModels;

[DebuggerDisplay("{DebuggerDisplay,nq}")]
public record CourseMappingDto
{
    public int AssignedCourseId { get; init; }
    public string? CourseName { get; init; }

    private string? DebuggerDisplay => $"CourseName - Near: {NearEndSegmentId}, Far: {FarEndSegmentId}";

    public int FarEndSegmentId { get; init; }
    public int Id { get; init; }
    public bool IsMissingFarEnd { get; init; }
    public bool IsValidUnderCurrentConfig { get; init; }
    public int LaneCount { get; init; }
    /// <summary>
    /// Starts as null despite the non-nullable type, so callers must supply a list in the
    /// initializer; printing a null list appends nothing.
    /// </summary>
    public IList<CourseMappingError> MappingErrors { get; init; } = null!;
    public int NearEndSegmentId { get; init; }

    protected virtual bool PrintMembers(StringBuilder builder)
    {
        builder.Append("AssignedCourseId = ");
        builder.Append(AssignedCourseId.ToString());
        builder.Append(", CourseName = ");
        // The cast selects Append(object), which appends nothing for a null name.
        builder.Append((object?)CourseName);
        builder.Append(", FarEndSegmentId = ");
        builder.Append(FarEndSegmentId.ToString());
        builder.Append(", Id = ");
        builder.Append(Id.ToString());
        builder.Append(", IsMissingFarEnd = ");
        builder.Append(IsMissingFarEnd.ToString());
        builder.Append(", IsValidUnderCurrentConfig = ");
        builder.Append(IsValidUnderCurrentConfig.ToString());
        builder.Append(", LaneCount = ");
        builder.Append(LaneCount.ToString());
        builder.Append(", MappingErrors = ");
        builder.Append(MappingErrors);
        builder.Append(", NearEndSegmentId = ");
        builder.Append(NearEndSegmentId.ToString());

        return true;
    }
    [DebuggerHidden]
    public override string ToString()
    {
        var builder = new StringBuilder();
        builder.Append("CourseMappingDto");
        builder.Append(" { ");
        // PrintMembers always returns true, so output reads like "CourseMappingDto {
        // AssignedCourseId = 3, ..., NearEndSegmentId = 1 }".
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }
}
