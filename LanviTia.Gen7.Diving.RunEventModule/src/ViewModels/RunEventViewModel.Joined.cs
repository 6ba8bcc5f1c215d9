using System.ComponentModel;
using System.Threading.Tasks;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.RunEventModule.Controls.PopupControls;
using LanviTia.JudgesControlData;

namespace LanviTia.Gen7.Diving.RunEventModule.ViewModels;

/// <summary>
/// Members that the other parts of RunEventViewModel call but that none of them declares. They
/// join the callers to the parts that do the work: loading the current dive is StartDiver,
/// the dive's change handler is CurrentDiveOnPropertyChanged.
/// </summary>
public partial class RunEventViewModel
{
    /// <summary>
    /// Puts the event's current dive on the screen after a move (next, previous, first
    /// uncompleted, skipped, jump): current, on-deck and last diver and dive, the judges, the
    /// leaderboard, and sends the dive to scoreboards, meet management and terminals.
    /// </summary>
    private Task UpdateCurrentAndOnDeck() => StartDiver();

    /// <summary>
    /// The same step under the name the older jump handler, JumpToDiverCallBack, uses; not
    /// awaited there.
    /// </summary>
    private void LoadCurrentDive() => UpdateCurrentAndOnDeck().FireAndForget();

    /// <summary>
    /// The dive change handler under the name the older jump handler detaches; the CurrentDive
    /// setter attaches CurrentDiveOnPropertyChanged itself.
    /// </summary>
    private void DivePropertyChanged(object? sender, PropertyChangedEventArgs args) => CurrentDiveOnPropertyChanged(sender, args);

    /// <summary>
    /// Sends the chosen diver and their dive of the chosen round to the terminals (for a synchro
    /// event the partner too). The terminals show only the diver on the board, so the next
    /// diver is not sent.
    /// </summary>
    private async Task SendCurrentDiverInfoToTerminals(ShowCurrentNextModel model)
    {
        var dive = model.CurrentDiver.GetDive(model.CurrentRound);
        await Task.Run(() => _judgesControl.SetCurrentDiverInfo(JudgesControlDataConverters.GetDiverInfo(model.CurrentDiver, dive, _showDiveDdOnTerminals, _showDiverNameOnTerminals, _showDiverTeamOnTerminals)));
        if (CurrentEvent.IsSynchro)
        {
            await Task.Run(() => _judgesControl.SetJustDiverBInfo(JudgesControlDataConverters.GetSynchroDiverInfo(model.CurrentDiver, dive, _showDiveDdOnTerminals, _showDiverNameOnTerminals, _showDiverTeamOnTerminals)));
        }
    }
}
