using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.Settings;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;

namespace LanviTia.Gen7.Diving.Common.Protocols;

public class OmegaDakNumericScoreboardProtocol : IScoreboardProtocolLicensed
{
    //diving / swimming / water polo templates
    private const string LineTemplate = "" +
        "\x1" +
        "\x14S02\x2\u0008{0}" +
        "{1}" +
        " " +
        "\x2" +
        " " +
        "{2}" +
        " " +
        "{3}" +
        "{4}" +
        ":" +
        "{5}" +
        "{6}" +
        "." +
        "{7}" +
        "{8}" +
        " " +
        "\x4";

    /// <summary>
    /// Same placeholders as LineTemplate, with the eight characters set around the separators in a
    /// different arrangement.
    /// </summary>
    private const string FinalLineTemplate = "" +
        "\x1" +
        "\x14S02\x2\u0008{0}" +
        "{1}" +
        " " +
        "\x2" +
        "{2}" +
        "{3}" +
        " " +
        "{4}" +
        "{5}" +
        ":" +
        "{6}" +
        "{7}" +
        "." +
        "{8}" +
        " " +
        " " +
        "\x4";

    private const string EventHeatLine = "" +
        "\x1" +
        "\x6" +
        //clears screen to black current digits
        "\x8\n\n\n\n\n\n\n\n\n\n\n" +
        "     " + //01 through 05
        "     " + //06 through 10
        "  " + //11 through 12
        "\x4";

    public string Name => Resources.OmegaDakNumericScoreboard;

    public int BaudRate => 9600;

    public string Parity => "None";

    public bool IsDefault => false;

    public bool CanScroll => false;

    public int? LeaderboardSlots => 0;

    public bool RequiresRegularUpdates => false;

    static IList<byte> BuildLineTemplate(int lineNumber, string digits, bool isFinal = false)
    {
        string linesSpacing = new string('\n', lineNumber - 1);
        // The final path indexes nine characters and the other path eight, so shorter digit
        // strings throw IndexOutOfRangeException; every caller here passes exactly eight.
        if (isFinal)
        {
            return Encoding.ASCII.GetBytes(string.Format(FinalLineTemplate, linesSpacing, digits[0], digits[1], digits[2], digits[3], digits[4], digits[5], digits[6], digits[7], digits[8]));
        }
        return Encoding.ASCII.GetBytes(string.Format(LineTemplate, linesSpacing, digits[0], digits[1], digits[2], digits[3], digits[4], digits[5], digits[6], digits[7]));
    }

    /// <summary>
    /// Scrolling is unsupported (CanScroll is false), so no bytes are produced.
    /// </summary>
    public IList<byte> ScrollLeaderboard(int startPosition, DiverSortOrder sortOrder, int count)
    {
        return Array.Empty<byte>();
    }

    public IList<byte> SendDiveResult(Dive dive)
    {
        decimal perfectAward = 10;
        var awardsNotExcluded = dive.Diver.DivingEvent;
        List<Diver> topTen;
        // The leader pool is narrowed to the current diver's sub-event: SubEventKey when it is
        // non-zero, otherwise SubEventId, otherwise the whole event. Cut, alternate and unscored
        // divers are left out, and the rest are sorted by total, highest first.
        if (awardsNotExcluded.CurrentDiver.SubEventKey != 0)
        {
            topTen = awardsNotExcluded.Divers.Where(d => !d.IsCut && !d.IsAlternate && d.TotalScore != null && d.SubEventKey == awardsNotExcluded.CurrentDiver.SubEventKey).OrderByDescending(d => d.TotalScore).ToList();
        }
        else if (awardsNotExcluded.CurrentDiver.SubEventId != 0)
        {
            topTen = awardsNotExcluded.Divers.Where(d => !d.IsCut && !d.IsAlternate && d.TotalScore != null && d.SubEventId == awardsNotExcluded.CurrentDiver.SubEventId).OrderByDescending(d => d.TotalScore).ToList();
        }
        else
        {
            topTen = awardsNotExcluded.Divers.Where(d => !d.IsCut && !d.IsAlternate && d.TotalScore != null).OrderByDescending(d => d.TotalScore).ToList();
        }
        // Null when no diver qualifies; the leader lines are then sent blank.
        var topDiver = topTen.FirstOrDefault();
        List<byte> lines = new();

        if (dive.Score != null)
        {
            //Just send the score at the end

            List<string> awardString = new List<string>(11);
            for (int awardCounter = 0; awardCounter < 11; awardCounter++)
            {
                // Missing or null awards become three spaces, so each judge slot keeps its width.
                if (dive.Awards.Count > awardCounter)
                {
                    if (dive.Awards[awardCounter].Award != null)
                    {
                        // A perfect 10 would format as " 10.0" and become four characters once the
                        // dot is removed, so it is written as "100" to keep three.
                        if (dive.Awards[awardCounter].Award == perfectAward)
                        {
                            awardString.Add("100");
                        }
                        else
                        {
                            // For example, 7.5 formats as " 7.5", and dropping the dot gives "
                            // 75".
                            awardString.Add((dive.Awards[awardCounter].Award.Value).ToString(" 0.0", System.Globalization.CultureInfo.InvariantCulture).Replace(".", ""));
                        }
                        continue;
                    }
                }

                awardString.Add("   ");
            }
            //judges' scores are always the same
            for (int i = 0; i < 5; i++)
            {
                lines.AddRange(BuildLineTemplate(i+1, "    " + awardString[i] + " "));
            }
            // For example, 123.45 becomes "12345", which is then left-padded with ExactPadLeft(6);
            // the two leading spaces make up the eight characters.
            var totalScoreString = GetTotalScoreString(dive.Score).Replace(".", "").ExactPadLeft(6);
            lines.AddRange(BuildLineTemplate(7, "  " + totalScoreString));
        }
        else
        {
            //send the leader's name and score

            if (topDiver != null)
            {
                var diverPosition = topDiver.Order.ToString().ExactPadLeft(3);
                lines.AddRange(BuildLineTemplate(1, "     " + diverPosition));
                var score = GetTotalScoreString(topDiver.TotalScore).Replace(".", "").ExactPadLeft(6);
                lines.AddRange(BuildLineTemplate(2, "  " + score));
            }
            else
            {
                lines.AddRange(BuildLineTemplate(1, "        "));
                lines.AddRange(BuildLineTemplate(2, "        "));
            }

            lines.AddRange(BuildLineTemplate(3, "        "));
            lines.AddRange(BuildLineTemplate(4, "        "));
            lines.AddRange(BuildLineTemplate(5, "        "));
            var diveNumber = dive.DiveNumber.ExactPadLeft(5);
            lines.AddRange(BuildLineTemplate(7, "   " + diveNumber));
        }

        //then the diver's order
        string paddedDiver = dive.Diver.Order.ToString().ExactPadLeft(3);
        // Written on both paths, after the branch-specific lines.
        lines.AddRange(BuildLineTemplate(6, "     " + paddedDiver));

        var degreeOfDifficultyString = dive.DegreeOfDifficulty.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture).Replace(".", "", StringComparison.InvariantCulture);
        var overallScoreString = GetTotalScoreString(dive.Diver.TotalScore).Replace(".", "").ExactPadLeft(6);
        lines.AddRange(BuildLineTemplate(8, $" {degreeOfDifficultyString[0]}" + overallScoreString));
        lines.AddRange(BuildLineTemplate(9, $"      {degreeOfDifficultyString[1]} "));
        // Always the last frame sent, after all numbered lines.
        lines.AddRange(Encoding.ASCII.GetBytes(EventHeatLine));

        return lines.ToArray();
    }

    private string GetTotalScoreString(decimal? score)
    {
        // A null score gives an empty string, so callers' padding leaves that field blank.
        if (score == null)
        {
            return string.Empty;
        }


        // "#.00" drops a leading zero, so 0.5 gives ".50", which callers turn into "50".
        return score.Value.ToString("#.00", System.Globalization.CultureInfo.InvariantCulture);
    }


    /// <summary>
    /// LeaderboardSlots is 0, so there is nothing to send.
    /// </summary>
    public IList<byte> UpdateLeaderboard(DivingEvent divingEvent, DiverSortOrder sortOrder, DivingSettings settings)
    {
        return Array.Empty<byte>();
    }

    public IList<byte> ClearScoreboard()
    {
        // Blanks all nine lines that SendDiveResult writes, then sends the same closing frame.
        List<byte> lines = new();

        //judges' scores
        lines.AddRange(BuildLineTemplate(1, "        "));
        lines.AddRange(BuildLineTemplate(2, "        "));
        lines.AddRange(BuildLineTemplate(3, "        "));
        lines.AddRange(BuildLineTemplate(4, "        "));
        lines.AddRange(BuildLineTemplate(5, "        "));

        //diver number
        lines.AddRange(BuildLineTemplate(6, "        "));
        lines.AddRange(BuildLineTemplate(7, "        "));

        lines.AddRange(BuildLineTemplate(8, "        "));
        lines.AddRange(BuildLineTemplate(9, "        "));
        lines.AddRange(Encoding.ASCII.GetBytes(EventHeatLine));

        return lines.ToArray();
    }

    public IList<byte> ClearLeaderboard()
    {
        return Array.Empty<byte>();
    }

    public IList<byte> SendTimeOfDay(string timeString)
    {
        return Array.Empty<byte>();
    }

    public IList<byte> SetLowIntensity()
    {
        return Array.Empty<byte>();
    }

    public IList<byte> SetHighIntensity()
    {
        return Array.Empty<byte>();
    }

    /// <summary>
    /// Remapping is unsupported (SupportsRemapping is false), so the mappings are ignored.
    /// </summary>
    public void SetModuleMappings(IDictionary<int, int?> mappings) { }

    public bool SupportsRemapping => false;

    public IList<byte> ShowMappings(IDictionary<int, int?> mappings, DivingSettings settings)
    {
        return Array.Empty<byte>();
    }
}
