/*
 * Checks scoreboard output. The OmegaDakNumericScoreboardProtocol frame for one scored dive is
 * compared byte for byte with a hand-built string. The same frame must come out under a
 * comma-decimal culture, and a clear must blank row 9. A ScoreboardOutput with no protocol must
 * finish a leaderboard update at once.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Protocols;
using Prism.Events;
using Prism.Ioc;
using Xunit;

namespace Diving.Tests;

public class ProtocolTests
{
    [Fact]
    public void OmegaDaktronicsNumericFrameOfAScoredDive()
    {
        // With one score cast out at each end, the high 10 and the low 6.5 are dropped from the
        // five awards.
        var evt = new DivingEvent { JudgePattern = new JudgePattern { NumberOfJudges = 5, NumberOfScoresCastOut = 1 } };
        var diver = new Diver { Order = 3, DivingEvent = evt };
        var dive = new Dive(evt.JudgePattern) { Order = 1, DiveNumber = "105B", DegreeOfDifficulty = 2.4m, Diver = diver };
        var awards = new[] { 7.5m, 7m, 10m, 7m, 6.5m };
        for (var i = 0; i < awards.Length; i++)
        {
            // Both values are set, so the dive looks judged and unedited.
            dive.Awards[i].Award = dive.Awards[i].OriginalAward = awards[i];
        }
        diver.Dives.Add(dive);
        evt.Divers.Add(diver);
        evt.RefreshOrderedDives();
        dive.CalculateScore();                           // (7.5 + 7 + 7) x 2.4 = 51.60

        var bytes = new OmegaDakNumericScoreboardProtocol().SendDiveResult(dive).ToArray();

        // Each row: SOH, "\x14S02", STX, BS, line feeds (row - 1), then the eight digits laid
        // out as "d0 \x02 d1 d2d3:d4d5.d6d7 " and EOT.
        static string Row(int row, string d) =>
            "\x01\x14S02\x02\x08" + new string('\n', row - 1) + d[0] + " \x02 " + d[1] + " " + d[2] + d[3] + ":" + d[4] + d[5] + "." + d[6] + d[7] + " \x04";
        // Rows 1 to 5 carry the five awards times ten (7.5 as "75", 10 as "100"). Row 7 carries
        // the score 51.60 as "5160", and row 6 the diver's Order 3. Rows are sent in the order
        // 1-5, 7, 6, 8, 9, not numerically.
        var expected =
            Row(1, "     75 ") + Row(2, "     70 ") + Row(3, "    100 ") + Row(4, "     70 ") + Row(5, "     65 ") +
            Row(7, "    5160") +
            Row(6, "       3") +
            Row(8, " 2  5160") + Row(9, "      4 ") +
            "\x01\x06\b\n\n\n\n\n\n\n\n\n\n\n" + "            " + "\x04";
        Assert.Equal(Encoding.ASCII.GetBytes(expected), bytes);
    }
    // A comma-decimal culture must give the same frame, and a clear must blank row 9 too.
    [Fact]
    public void OmegaDaktronicsNumericFramesDoNotDependOnCultureAndClearAllRows()
    {
        // Builds the same dive and frame as the test above while CurrentCulture is switched to the
        // given name.
        static byte[] Frame(string culture)
        {
            var saved = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try
            {
                var evt = new DivingEvent { JudgePattern = new JudgePattern { NumberOfJudges = 5, NumberOfScoresCastOut = 1 } };
                var diver = new Diver { Order = 3, DivingEvent = evt };
                var dive = new Dive(evt.JudgePattern) { Order = 1, DiveNumber = "105B", DegreeOfDifficulty = 2.4m, Diver = diver };
                var awards = new[] { 7.5m, 7m, 10m, 7m, 6.5m };
                for (var i = 0; i < awards.Length; i++) dive.Awards[i].Award = dive.Awards[i].OriginalAward = awards[i];
                diver.Dives.Add(dive);
                evt.Divers.Add(diver);
                evt.RefreshOrderedDives();
                dive.CalculateScore();
                return new OmegaDakNumericScoreboardProtocol().SendDiveResult(dive).ToArray();
            }
            finally
            {
                // Restored so no other test runs under the switched culture.
                CultureInfo.CurrentCulture = saved;
            }
        }

        // The empty name is the invariant culture. de-DE writes decimals with a comma, so any
        // culture-dependent formatting of 51.60 or 2.4 would change the bytes.
        Assert.Equal(Frame(""), Frame("de-DE"));
        var clear = Encoding.ASCII.GetString(new OmegaDakNumericScoreboardProtocol().ClearScoreboard().ToArray());
        // Eight line feeds select row 9, and every digit position is blank.
        Assert.Contains("\x01\x14S02\x02\x08" + new string('\n', 8) + "  \x02     :  .   \x04", clear);
    }

    /// <summary>
    /// Resolves every request to null, so the output gets no services from the container.
    /// </summary>
    private sealed class NoContainer : IContainerProvider
    {
        public object Resolve(Type type) => null;
        public object Resolve(Type type, params (Type Type, object Instance)[] parameters) => null;
        public object Resolve(Type type, string name) => null;
        public object Resolve(Type type, string name, params (Type Type, object Instance)[] parameters) => null;
    }

    [Fact]
    public void LeaderboardUpdateOnAnOutputWithoutProtocolSendsNothing()
    {
        var output = new ScoreboardOutput("Board", "", null, null, new NoContainer(), new EventAggregator());

        // IsCompletedSuccessfully is read without awaiting, so the update must complete
        // synchronously and without error.
        Assert.True(output.UpdateLeaderboardAsync(new DivingEvent(), DiverSortOrder.ByRank, null).IsCompletedSuccessfully);
    }
}
