namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>A diver's dive in one round: the diver, the round and the dive.</summary>
    public record DiverRoundSequence(int DiverId, int Round, int DiveId);
}
