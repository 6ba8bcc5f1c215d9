/*
 * One swimmer's row within a MeetManagementApiResult, with every display value held as a string.
 * Result points back to the owning result, whose Lines holds these rows.
 */
namespace LanviTia.Gen7.Swimming.Common.DatabaseModels;

/// <summary>
/// Represents a single swimmer's result.
/// </summary>
public class MeetManagementApiResultLine
{
    public string Age { get; set; }
    public string FirstName { get; set; }
    public int Id { get; set; }
    public string LastName { get; set; }
    public string Rank { get; set; }
    public virtual MeetManagementApiResult Result { get; set; }
    public string TeamName { get; set; }
    public string Time { get; set; }
}
