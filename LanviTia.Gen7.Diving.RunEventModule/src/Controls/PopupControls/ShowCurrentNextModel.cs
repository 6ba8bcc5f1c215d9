using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.RunEventModule.Controls.PopupControls;

/// <summary>
/// The diver now on the board and the one after, with the round, as sent to the judges'
/// terminals when the operator jumps to another diver.
/// </summary>
public class ShowCurrentNextModel
{
    public Diver CurrentDiver { get; set; } = null!;

    public int CurrentRound { get; set; }

    /// <summary>Null on the last dive of the event.</summary>
    public Diver? NextDiver { get; set; }
}
