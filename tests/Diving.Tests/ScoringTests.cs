/*
 * Each test builds its own one-round event through Event, one diver per award list, then drives
 * the dive, diver and event methods and checks the results. The areas covered are panel cast-outs
 * and score, a judge taking the panel average, balk and fail, ranks after a round, judges'
 * evaluation rows and the running order. No state is shared between tests.
 */
using System.Linq;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.ReportData;
using Xunit;

namespace Diving.Tests;

public class ScoringTests
{
    /// <summary>An event with one diver per award list, every dive in round 1.</summary>
    private static DivingEvent Event(int judges, int castOuts, bool synchro, params decimal[][] awardsPerDiver)
    {
        // NumberOfRounds is 1 and PanelARoundsString names round 1 only, so every dive built here
        // sits in the single round the tests score.
        var evt = new DivingEvent { IsSynchro = synchro, NumberOfRounds = 1, PanelARoundsString = "1", JudgePattern = new JudgePattern { NumberOfJudges = judges, NumberOfScoresCastOut = castOuts } };
        // This runs before any Dive is constructed from the pattern, with the same synchro flag
        // the event carries.
        evt.JudgePattern.SetJudgeTypes(synchro);
        var order = 1;
        foreach (var awards in awardsPerDiver)
        {
            // order++ gives Id and Order the current value and the family name the next, so the
            // first diver is Order 1 with family name F2.
            var diver = new Diver { Id = order, Order = order++, DivingEvent = evt, Athlete = new Athlete { FamilyName = $"F{order}", GivenName = "G" } };
            // Every dive has DD 2.0, so each expected score is the scaled sum of kept awards times
            // 2.
            var dive = new Dive(evt.JudgePattern) { Order = 1, DiveNumber = "105B", DegreeOfDifficulty = 2.0m, Diver = diver };
            // A list shorter than the panel, such as the single 7 in the running-order test, fills
            // only the first slots and leaves the rest as the Dive constructor made them.
            for (var i = 0; i < awards.Length; i++)
            {
                dive.Awards[i].Award = awards[i];
                dive.Awards[i].OriginalAward = awards[i];
            }
            diver.Dives.Add(dive);
            evt.Divers.Add(diver);
        }
        return evt;
    }

    // 5, 7 and 9 judges with high cast-outs (1, 2, 3 each end) leave three awards: 7+7+7 = 21 x DD 2.0.
    // 7 judges casting out one each end leave five: (6.5+7+7+7+7.5) x 3/5 x 2.0 = 42.
    // Synchro, 11 judges: each execution trio and the five synchronization judges drop their
    // highest and lowest; 7 + 6 + (7+7+7) = 34 x 0.6 x 2.0 = 40.8.
    [Theory]
    [InlineData(5, 1, false, new[] { 6.5, 7.0, 7, 7, 8 }, 2, 42.0)]
    [InlineData(7, 2, false, new[] { 6.0, 6.5, 7, 7, 7, 7.5, 8 }, 4, 42.0)]
    [InlineData(9, 3, false, new[] { 5.0, 6, 6.5, 7, 7, 7, 7.5, 8, 9 }, 6, 42.0)]
    [InlineData(7, 1, false, new[] { 6.0, 6.5, 7, 7, 7, 7.5, 8 }, 2, 42.0)]
    [InlineData(11, 3, true, new[] { 6.0, 7, 8, 5, 6, 7, 6, 7, 7, 7, 8 }, 6, 40.8)]
    public void DiveIsScoredWithThePanelsCastOuts(int judges, int castOuts, bool synchro, double[] awards, int expectedCastOuts, double expectedScore)
    {
        // InlineData cannot hold decimal arrays, so awards arrive as doubles and are converted
        // here; halves like 6.5 convert exactly.
        var evt = Event(judges, castOuts, synchro, awards.Select(a => (decimal)a).ToArray());
        var dive = evt.Divers[0].Dives[0];

        dive.CalculateScore();

        Assert.Equal((decimal)expectedScore, dive.Score);
        // Five judges casting out one each end marks 2 awards, nine casting out three marks 6, and
        // the synchro row marks one high and one low in each of three groups, 6.
        Assert.Equal(expectedCastOuts, dive.FilteredAwards.Count(a => a.CastOutStatus != CastOutStatus.None));
        // High and low cast-outs must come in equal numbers.
        Assert.Equal(dive.FilteredAwards.Count(a => a.CastOutStatus == CastOutStatus.High), dive.FilteredAwards.Count(a => a.CastOutStatus == CastOutStatus.Low));
        // With a single dive, the diver's total must equal that dive's score.
        Assert.Equal(dive.Score, evt.Divers[0].TotalScore);
    }

    [Fact]
    public void JudgeTakingThePanelAverageGetsItRoundedToAHalf()
    {
        // The fifth award is a placeholder that is cleared next, so the average is taken from the
        // other four.
        var dive = Event(5, 1, false, new[] { 6m, 7m, 7m, 7m, 0m }).Divers[0].Dives[0];
        dive.Awards[4].Award = null;
        dive.Awards[4].TakeAverage = true;

        dive.CalculateScore();

        Assert.Equal(7m, dive.Awards[4].Award);       // (6+7+7+7)/4 = 6.75 -> 7.0
        Assert.Equal(7m, dive.PanelAverageAward);
        // With the averaged 7 in place, 6,7,7,7,7 drops one at each end, leaving 21 x 2.0 = 42.
        Assert.Equal(42m, dive.Score);
    }

    [Fact]
    public void BalkTakesTwoPointsOffEveryAwardAndFailScoresNothing()
    {
        // Two divers with identical awards, so the balk and fail outcomes start from the same
        // scores.
        var evt = Event(5, 1, false, new[] { 6.5m, 7m, 7m, 7m, 8m }, new[] { 6.5m, 7m, 7m, 7m, 8m });
        var balked = evt.Divers[0].Dives[0];
        var failed = evt.Divers[1].Dives[0];

        balked.Balk();
        failed.Fail();

        // Every award, cast-out ones included, is two lower after Balk.
        Assert.Equal(new decimal?[] { 4.5m, 5m, 5m, 5m, 6m }, balked.FilteredAwards.Select(a => a.Award));
        Assert.Equal(30m, balked.Score);               // (5+5+5) x 2.0
        Assert.True(balked.DiveStatus.HasFlag(DiveStatus.Penalized));
        Assert.Equal(0m, failed.Score);

        // After RemoveBalk the score returns to the unpenalized 42 of the first cast-out row.
        balked.RemoveBalk();
        Assert.Equal(42m, balked.Score);
        Assert.False(balked.DiveStatus.HasFlag(DiveStatus.Penalized));
    }

    [Fact]
    public void RanksAfterARoundShareTiesAndSkipAhead()
    {
        // Five 7s keep 21 x 2.0 = 42 and five 8s keep 24 x 2.0 = 48.
        var evt = Event(5, 1, false, new[] { 7m, 7m, 7m, 7m, 7m }, new[] { 8m, 8m, 8m, 8m, 8m }, new[] { 7m, 7m, 7m, 7m, 7m });
        foreach (var diver in evt.Divers)
        {
            diver.Dives[0].CalculateScore();
        }

        var rows = JudgesEvalData.GetEvalData(evt).ToList();

        // The 48 ranks first and the two 42s share rank 2; ranks are asserted only after
        // GetEvalData has run.
        Assert.Equal(new[] { 2, 1, 2 }, evt.Divers.Select(d => d.CurrentRank));
        Assert.Equal(new decimal?[] { 42m, 48m, 42m }, evt.Divers.Select(d => d.Dives[0].TotalAfterRound));
        // Five judges times three dives gives 15 rows.
        Assert.Equal(5 * 3, rows.Count);
    }

    [Fact]
    public void JudgesEvaluationOfAnEventWithNoDiversHasNoRows()
    {
        // With no award lists the event has no divers.
        Assert.Empty(JudgesEvalData.GetEvalData(Event(5, 1, false)));
    }

    [Fact]
    public void RunningOrderGoesRoundByRoundAndSkippedDivesGoLast()
    {
        var evt = Event(5, 1, false, new[] { 7m }, new[] { 7m }, new[] { 7m });
        foreach (var diver in evt.Divers)
        {
            // Each diver gets an unscored round-2 dive.
            diver.Dives.Add(new Dive(evt.JudgePattern) { Order = 2, Diver = diver });
        }
        evt.Divers[0].Dives[0].DiveStatus = DiveStatus.Skipped;
        evt.RefreshOrderedDives();

        // Round 1 runs in diver order 2 then 3 with the skipped diver 1 moved to the end, then
        // round 2 runs in plain order.
        Assert.Equal(new[] { (1, 2), (1, 3), (1, 1), (2, 1), (2, 2), (2, 3) }, evt.OrderedDives.Select(d => (d.Order, d.Diver.Order.Value)));
        // After one move the current diver is Order 3, the last diver is Order 2 and on deck is
        // the skipped Order 1.
        evt.MoveToNextDiver();
        Assert.Equal(evt.Divers[2], evt.CurrentDiver);
        Assert.Equal(evt.Divers[1], evt.GetLastDiver());
        Assert.Equal(evt.Divers[0], evt.GetOnDeckDiver());
    }
}
