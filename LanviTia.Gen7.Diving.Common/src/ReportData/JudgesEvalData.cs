/*
 * Builds judge-evaluation report rows for a diving event. It first gives each diver a competition
 * rank by total score. Then, for every judge on a panel or synchro group, it produces one row per
 * diver comparing that judge's scaled scores with the real totals. Per-judge totals are summed
 * across divers and copied onto every row of that judge: unique cast-out high and low counts, mean
 * deviation from the group average, and share of awards within 0.85 of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Models;

namespace LanviTia.Gen7.Diving.Common.ReportData
{
    public  class JudgesEvalData
    {
        #region Public Properties
        public string DiverName { get; set; }
        public int Rank { get; set; }
        public decimal? RealScoreNumber { get; set; }
        public string RealScore { get; set; }
        public int JudgeRank { get; set; }
        public decimal? JudgeScoreNumber { get; set; }
        public string JudgeScore { get; set; }
        public string JudgeNumber { get; set; }
        public string JudgeName { get; set; }
        public string PanelName { get; set; }
        public string JudgeVariance { get; set; }
        public decimal JudgeVarianceNumber { get; set; }
        public int JudgeVarianceCount { get; set; }
        public int JudgeTotalHighCount { get; set; }
        public int JudgeTotalLowCount { get; set; }
        public int HighCount { get; set; }
        public int LowCount { get; set; }
        public bool IsTotalsData { get; set; }
        public int InsideMargin { get; set; }
        public int OutsideMargin { get; set; }
        public string PercentInsideMargin { get; set; }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Ranks are written into each Diver.CurrentRank and read back by GetPanelEvalData, so this
        /// loop must run before the returned rows are enumerated.
        /// </summary>
        public static IEnumerable<JudgesEvalData> GetEvalData(DivingEvent evt)
        {
            // i is the rank for the current score and j the 1-based position; i jumps to j only
            // when the score changes, so totals 300, 280, 280, 250 get ranks 1, 2, 2, 4.
            var i = 1;
            int j = 1;
            // Starting at 0 still gives a leading diver who scored 0 rank 1, since i already
            // equals 1; OrderByDescending puts null totals last.
            decimal? score = 0;
            foreach (Diver d in evt.Divers.OrderByDescending(d => d.TotalScore))
            {
                if (d.TotalScore != score)
                {
                    score = d.TotalScore;
                    i = j;
                }
                d.CurrentRank = i;
                j++;
            }

            if (evt.IsSynchro)
            {
                // The class does not override Equals, so Union compares rows by reference; as
                // every row is a new object, the three groups are simply joined in order.
                return GetPanelEvalData(evt, true, 1).Union(GetPanelEvalData(evt, true, 2)).Union(GetPanelEvalData(evt, true, 3));
            }

            // For Non-Synchro Events
            return (evt.PanelARounds.Any() ? GetPanelEvalData(evt, true) : new List<JudgesEvalData>()).Union(evt.PanelBRounds.Any() ? GetPanelEvalData(evt, false) : new List<JudgesEvalData>());
        }
      

        /// <summary>
        /// Get the Judges Panel reporting data
        /// </summary>
        /// <param name="evt"></param>
        /// <returns>IEnumerable<JudgesEvalData></returns>
        public static IEnumerable<JudgesEvalData> GetPanelEvalData(DivingEvent evt, bool isPanelA, int syncGroup = 0)
        {
            // ReSharper disable AccessToModifiedClosure
            var startNum = 0;
            // startNum and endNum bound the zero-based award index judgeNum, while award
            // JudgeNumber values are one-based, so a group spans JudgeNumber startNum+1 to endNum.
            var endNum = evt.JudgePattern.NumberOfJudges;

            var panelLetter = isPanelA ? "A" : "B";

            // Sync groups 1 to 3 cover award indexes 0–2, 3–5 and 6–10 (judges 1–3, 4–6, 7–11);
            // any other value keeps the whole panel and the A or B label.
            switch (syncGroup)
            {
                case 1:
                    startNum = 0;
                    endNum = 3;
                    panelLetter = "EX1";
                    break;
                case 2:
                    startNum = 3;
                    endNum = 6;
                    panelLetter = "EX2";
                    break;
                case 3:
                    startNum = 6;
                    endNum = 11;
                    panelLetter = "SY";
                    break;
            }

            for (var judgeNum = startNum; judgeNum < endNum; judgeNum++)
            {
                // pj gathers this judge's totals across all divers; it is never yielded, and only
                // its totals reach the diver rows.
                var pj = new JudgesEvalData() { JudgeVarianceNumber = 0 }; // A per-judge result
                pj.JudgeNumber = (judgeNum + 1).ToString();
                pj.JudgeName = evt.PanelAJudges.FirstOrDefault(judge => judge.Number == judgeNum + 1)?.FormattedName;
                pj.PanelName = panelLetter;

                var sectionData = new List<JudgesEvalData>();

                foreach (var d in evt.Divers)
                {
                    // Divers cut before any round get no row and add nothing to the judge totals.
                    if (d.IsCut && d.CutAfterRound == 0)
                    {
                        continue;
                    }
                    var divEval = new JudgesEvalData();
                    divEval.DiverName = d.DisplayName + " [" + d.DisplayTeamScoreboard + "]";
                    divEval.Rank = d.CurrentRank;
                    divEval.RealScoreNumber = d.TotalScore;
                    divEval.RealScore = d.TotalScore?.ToString("0.00") ?? string.Empty;
                    divEval.JudgeNumber = (judgeNum + 1).ToString();
                    divEval.JudgeName = evt.PanelAJudges.FirstOrDefault(judge => judge.Number == judgeNum + 1)?.FormattedName;
                    divEval.PanelName = panelLetter;

                    // Sums award × 3 × degree of difficulty over the panel's rounds, so 7.5 on a
                    // 2.0 dive adds 45.0; nullable Sum skips missing awards and gives 0 for no
                    // dives.
                    divEval.JudgeScoreNumber = d.Dives.Where(dv => isPanelA
                        ? evt.PanelARounds.Contains(dv.Order)
                        : evt.PanelBRounds.Contains(dv.Order)
                ).Sum(dv => dv.Awards[judgeNum].Award * 3 * dv.DegreeOfDifficulty);

                    // Per qualifying dive: true when this judge's award is within 0.85 of the
                    // group average, false when outside, null when there is no average or award;
                    // with average 7.0, an award of 7.5 is inside and 8.0 outside.
                    var panelAValues = d.Dives.Where(dv => evt.PanelARounds.Contains(dv.Order) && dv.Score.HasValue && dv.DiveStatus != DiveStatus.Failed).Select(dv =>
                    {
                        // Only filtered awards from this judge's group enter the average; nullable
                        // Average returns null when none has a value.
                        var average = dv.FilteredAwards.Where(a => a.JudgeNumber > startNum && a.JudgeNumber <= endNum).Average(a => a.Award);
                        if (!average.HasValue)
                        {
                            return (bool?)null;
                        }
                        var award = dv.Awards.FirstOrDefault(a => a.JudgeNumber == judgeNum + 1);
                        return award != null && award.Award.HasValue
                            ? Math.Abs(award.Award.Value - average.Value) <= 0.85m
                            : (bool?)null;
                    }).ToList();

                    pj.InsideMargin += panelAValues.Count(x => x == true);
                    pj.OutsideMargin += panelAValues.Count(x => x == false);

                    divEval.JudgeScore = divEval.JudgeScoreNumber?.ToString("0.00") ?? string.Empty;

                    // HighCounts
                    var highCounts = 0;
                    // Each qualifying high is counted on the diver's row and summed into the judge
                    // total.
                    foreach (var dv in d.Dives)
                    {
                        if ((isPanelA ? evt.PanelARounds.Contains(dv.Order) : evt.PanelBRounds.Contains(dv.Order)) && dv.Awards[judgeNum].CastOutStatus == CastOutStatus.High)
                        {
                            // A cast-out high counts only if no other judge gave the same value:
                            // with awards 6, 7, 7, 8, 8 and this judge's 8 cast out, it is
                            // skipped. Missing awards count as 0 in this comparison.
                            if (dv.Awards.Select(a => a.Award.GetValueOrDefault()).Count(dvnumber => dvnumber == dv.Awards[judgeNum].Award.Value) == 1)
                            {
                                divEval.HighCount++;
                                highCounts++;
                            }
                        }
                    }
                    pj.JudgeTotalHighCount += highCounts;

                    // LowCounts
                    var lowCounts = 0;
                    foreach (var dv in d.Dives)
                    {
                        // Same uniqueness rule as for highs, applied to awards cast out as low.
                        if ((isPanelA ? evt.PanelARounds.Contains(dv.Order) : evt.PanelBRounds.Contains(dv.Order)) && dv.Awards[judgeNum].CastOutStatus == CastOutStatus.Low)
                        {
                            if (dv.Awards.Select(a => a.Award.GetValueOrDefault()).Count(dvnumber => dvnumber == dv.Awards[judgeNum].Award.Value) == 1)
                            {
                                divEval.LowCount++;
                                lowCounts++;
                            }
                        }
                    }
                    pj.JudgeTotalLowCount += lowCounts;

                    // JudgeVariance
                    var judgeVariance = d.Dives.Where(dv => isPanelA
                        ? evt.PanelARounds.Contains(dv.Order)
                        : evt.PanelBRounds.Contains(dv.Order)).Where(dv => dv.Score.HasValue
                                && dv.DiveStatus != DiveStatus.Failed).Average(dv => (decimal?)Math.Abs(dv.FilteredAwards.Where(a => a.JudgeNumber > startNum && a.JudgeNumber <= endNum && a.Award.HasValue).Average(a => a.Award.Value) -
                            dv.Awards[judgeNum].Award.Value));

                    // judgeVariance is this diver's mean gap between the judge's award and the
                    // group average over scored, non-failed panel dives. The decimal? cast makes
                    // it null, not an exception, when no dive qualifies, so that diver is left out
                    // of the count.
                    if (judgeVariance.HasValue)
                    {
                        // Per-diver means are summed here and divided by the count after the loop,
                        // so gaps of 0.4 and 0.6 give 0.5 whatever each diver's dive count.
                        pj.JudgeVarianceNumber += judgeVariance.Value;
                        pj.JudgeVarianceCount += 1;  // Count number of Divers with JudgeVariance
                    }

                    sectionData.Add(divEval);
                }

                // With no diver counted the sum is 0 and stays 0, with no division by zero.
                pj.JudgeVarianceNumber /= Math.Max(pj.JudgeVarianceCount, 1); // Finish calculation for Judge Variance.
                // Casting to double keeps the ratio fractional: 9 inside and 1 outside gives 0.9,
                // formatted as a two-decimal percentage.
                pj.PercentInsideMargin = ((double)pj.InsideMargin / (pj.InsideMargin + pj.OutsideMargin)).ToString("P2");

                // Ranks this judge's rows by JudgeScoreNumber with the same tie rule as the diver
                // ranking.
                int rank1 = 1;
                int i1 = 1;
                decimal? score1 = 0;
                foreach (JudgesEvalData d in sectionData.OrderByDescending(d => d.JudgeScoreNumber))
                {
                    if (d.JudgeScoreNumber != score1)
                    {
                        score1 = d.JudgeScoreNumber;
                        rank1 = i1;
                    }
                    d.JudgeRank = rank1;

                    // Judge totals are final only after every diver is processed, so they are
                    // copied here rather than inside the diver loop.
                    d.JudgeTotalHighCount = pj.JudgeTotalHighCount;
                    d.JudgeTotalLowCount = pj.JudgeTotalLowCount;
                    d.JudgeVarianceNumber = pj.JudgeVarianceNumber;
                    d.JudgeVariance = pj.JudgeVarianceNumber.ToString("0.00");
                    d.PercentInsideMargin = pj.PercentInsideMargin;

                    i1++;
                    // Rows come out one judge at a time in judge-rank order; as an iterator,
                    // nothing runs until enumeration, and each enumeration recomputes everything.
                    yield return d;
                }

                // ReSharper restore AccessToModifiedClosure
            }
        }
        #endregion Public Methods
    }

}
