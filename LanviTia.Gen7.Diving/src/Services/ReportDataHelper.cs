/*
 * Turns a diving event's divers and dives into flat report rows: one Results row per dive for
 * start lists and result sheets, and one JudgesEvalData row per judge and diver for judge
 * evaluation. GetAllDives builds the per-dive rows with the event header, judge awards and a
 * running total. GetResults groups those rows by sub-event and then ranks them per round and
 * overall, with ties marked by a "T" suffix. GetEvalData sets each diver's CurrentRank before the
 * lazily enumerated GetPanelEvalData reads it, then scores each judge against the panel.
 */
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Properties;
using LanviTia.Gen7.Diving.Common.ReportData;
using LanviTia.WpfHelpers.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LanviTia.Gen7.Diving.Services
{
    internal static class ReportDataHelper
    {
        /// <summary>
        /// Builds one row per dive, in dive order, repeating the diver's and event's data on every
        /// row. firstPlaceScore is the best total in the diver's group and only feeds the
        /// points-behind figures; when it is null they come out as 0.
        /// </summary>
        private static IEnumerable<Results> GetAllDives(Diver diver, decimal? firstPlaceScore)
        {
            // A two-judge pattern shows scores with three decimals instead of two; the same format
            // is used for the total, the dive scores and the running total below.
            string fmt = "0.00";
            if (diver.DivingEvent.JudgePattern != null && diver.DivingEvent.JudgePattern.NumberOfJudges == 2)
                fmt = "0.000";

            // The three degree-of-difficulty totals cover all dives, the voluntary dives and the
            // others, and are copied unchanged onto every row of the diver.
            decimal? roupOneDD = diver.Dives.Sum(d => d.DegreeOfDifficulty);

            decimal? roupTwoDD = diver.Dives.Where(d => d.IsVoluntary).Sum(d => d.DegreeOfDifficulty);
            decimal? groupThreeDD = diver.Dives.Where(d => !d.IsVoluntary).Sum(d => d.DegreeOfDifficulty);

            // The report timestamp is taken once, so every row of this diver shows the same
            // moment.
            DateTime now = DateTime.Now;
            string reportDate = $"{now:d MMM yyyy} {now:HH:mm:ss}";
            string startTime = diver.DivingEvent.StartTime?.ToString("HH:mm:ss", CultureInfo.CurrentCulture);
            string startDay = diver.DivingEvent.StartTime?.ToString("d MMM yyyy", CultureInfo.CurrentCulture);
            EnumDisplayer eThing = new(typeof(Gender));
            // For a combined event the board, synchro and tower flags come from the diver's
            // sub-event; otherwise they come from the event itself.
            bool ispform = diver.DivingEvent.EventType == EventType.Combined ?
                diver.SubEvent.DivingBoard is DivingBoard.Platform :
                diver.DivingEvent.DivingBoard is DivingBoard.Platform;

            bool issynchro = diver.DivingEvent.EventType == EventType.Combined ?
                diver.SubEvent.IsSynchro :
                diver.DivingEvent.IsSynchro;
            bool istower = diver.DivingEvent.EventType == EventType.Combined ?
                diver.SubEvent.EventType is EventType.PlatformSynchro || diver.SubEvent.EventType is EventType.Platform :
                diver.DivingEvent.EventType is EventType.PlatformSynchro || diver.DivingEvent.EventType is EventType.Platform;

            List<Results> results = [];
            foreach (Dive? dive in diver.Dives.OrderBy(d => d.Order))
            {
                // Awards are read by index 0 to 10, so each dive needs at least eleven award
                // entries, whatever the judge pattern.
                Results tmpResult = new()
                {
                    EventTitle = diver.DivingEvent.DisplayName,
                    MeetTitle = diver.DivingEvent.DivingMeet.Title,
                    MeetLocation = diver.DivingEvent.DivingMeet.HostLocation,
                    MeetDate = diver.DivingEvent.DivingMeet.DateString,
                    StartTime = startTime,
                    StartDate = startDay,
                    ReportDate = reportDate,
                    IsSynchro = issynchro,
                    IsPlatform = ispform,
                    EventGender = eThing.Convert(diver.DivingEvent.EventType != EventType.Combined ?
                        diver.DivingEvent.EventGender :
                        diver.SubEvent?.EventGender ?? Gender.Womens, null, null, null) as string,
                    SubEventTitle = diver.DivingEvent.EventType != EventType.Combined ? string.Empty : diver.SubEvent?.ToString() ?? string.Empty,
                    SubEventOrderNumber = diver.DivingEvent.EventType != EventType.Combined ? 1 : diver.SubEvent?.Order ?? 1,
                    Id = diver.Id,
                    Order = diver.IsAlternate ? "A" : diver.Order.ToString(),
                    OrderNumber = diver.IsAlternate ? int.MaxValue : diver.Order ?? 0,
                    Name = NameFormatter.GetNameForReport(diver, diver.DivingEvent.IsSynchro),
                    Team = diver.Athlete.Team.AbbrevOrName,
                    SynchroName = diver.SynchroAthlete is not null ? NameFormatter.GetSynchroNameForReport(diver, diver.DivingEvent.IsSynchro) : string.Empty,
                    SynchroTeam = diver.SynchroAthlete is not null ? diver.SynchroAthlete.Team.AbbrevOrName : string.Empty,
                    Score = !diver.IsDisqualified ? (diver.TotalScore?.ToString(fmt) ?? string.Empty) : Resources.DQ,
                    ScoreNumber = !diver.IsDisqualified ? diver.TotalScore ?? -1 : -1,
                    RoundNumber = dive.Order,
                    DiveNumber = dive.DiveNumber,
                    DegreeOfDifficulty = dive.DegreeOfDifficulty.ToString("0.0"),
                    DiveDescription = DiveDescriptionGenerator.LongDescription(dive.DiveNumber),
                    DiveDescriptionWithoutPosition = DiveDescriptionGenerator.LongDescription(dive.DiveNumber, true),
                    DivePosition = DiveDescriptionGenerator.GetPositionString(dive.DiveNumber),
                    Judge1Score = dive.Awards[0].Award,
                    Judge2Score = dive.Awards[1].Award,
                    Judge3Score = dive.Awards[2].Award,
                    Judge4Score = dive.Awards[3].Award,
                    Judge5Score = dive.Awards[4].Award,
                    Judge6Score = dive.Awards[5].Award,
                    Judge7Score = dive.Awards[6].Award,
                    Judge8Score = dive.Awards[7].Award,
                    Judge9Score = dive.Awards[8].Award,
                    Judge10Score = dive.Awards[9].Award,
                    Judge11Score = dive.Awards[10].Award,
                    Judge1Castout = dive.Awards[0].CastOutStatus == CastOutStatus.Low || dive.Awards[0].CastOutStatus == CastOutStatus.High,
                    Judge2Castout = dive.Awards[1].CastOutStatus == CastOutStatus.Low || dive.Awards[1].CastOutStatus == CastOutStatus.High,
                    Judge3Castout = dive.Awards[2].CastOutStatus == CastOutStatus.Low || dive.Awards[2].CastOutStatus == CastOutStatus.High,
                    Judge4Castout = dive.Awards[3].CastOutStatus == CastOutStatus.Low || dive.Awards[3].CastOutStatus == CastOutStatus.High,
                    Judge5Castout = dive.Awards[4].CastOutStatus == CastOutStatus.Low || dive.Awards[4].CastOutStatus == CastOutStatus.High,
                    Judge6Castout = dive.Awards[5].CastOutStatus == CastOutStatus.Low || dive.Awards[5].CastOutStatus == CastOutStatus.High,
                    Judge7Castout = dive.Awards[6].CastOutStatus == CastOutStatus.Low || dive.Awards[6].CastOutStatus == CastOutStatus.High,
                    Judge8Castout = dive.Awards[7].CastOutStatus == CastOutStatus.Low || dive.Awards[7].CastOutStatus == CastOutStatus.High,
                    Judge9Castout = dive.Awards[8].CastOutStatus == CastOutStatus.Low || dive.Awards[8].CastOutStatus == CastOutStatus.High,
                    Judge10Castout = dive.Awards[9].CastOutStatus == CastOutStatus.Low || dive.Awards[9].CastOutStatus == CastOutStatus.High,
                    Judge11Castout = dive.Awards[10].CastOutStatus == CastOutStatus.Low || dive.Awards[10].CastOutStatus == CastOutStatus.High,
                    Judge1TookAverage = dive.Awards[0].TakeAverage,
                    Judge2TookAverage = dive.Awards[1].TakeAverage,
                    Judge3TookAverage = dive.Awards[2].TakeAverage,
                    Judge4TookAverage = dive.Awards[3].TakeAverage,
                    Judge5TookAverage = dive.Awards[4].TakeAverage,
                    Judge6TookAverage = dive.Awards[5].TakeAverage,
                    Judge7TookAverage = dive.Awards[6].TakeAverage,
                    Judge8TookAverage = dive.Awards[7].TakeAverage,
                    Judge9TookAverage = dive.Awards[8].TakeAverage,
                    Judge10TookAverage = dive.Awards[9].TakeAverage,
                    Judge11TookAverage = dive.Awards[10].TakeAverage,
                    PointsBehindNumber = firstPlaceScore - diver.TotalScore ?? 0.0m,
                    PointsBehind = !diver.IsDisqualified ? (firstPlaceScore - diver.TotalScore ?? 0.0m).ToString(fmt) : (0.0m).ToString(fmt),
                    CutAfterRound = diver.IsDisqualified ? 0 : diver.CutAfterRound,
                    DiveScore = dive.Score?.ToString(fmt) ?? string.Empty,
                    SubTotal = dive.SubTotal?.ToString(fmt) ?? string.Empty,
                    DiveScoreNumber = dive.Score ?? 0,
                    TowerLevel = TowerLevelToString.TowerLevelString(dive.TowerLevel),
                    TotalDD = roupOneDD,
                    TotalVolDD = roupTwoDD,
                    TotalOptDD = groupThreeDD,
                    VolOrOpt = dive.IsVoluntary ? "V" : "O",
                    InsertBlankLineInDiveSheetHere = istower && dive.Order is 1 or 6 or 9,
                    SchoolGrade = diver.Athlete.SchoolYear
                };
                results.Add(tmpResult);
            }

            // The running total is built from the formatted DiveScore text, so it adds up the
            // rounded values the report shows. Example: 45.00, an unscored dive, and 50.50 give
            // 45.00, 45.00 and 95.50.
            decimal runningScore = 0;
            foreach (Results? tmpr in results)
            {
                if (tmpr.DiveScore != string.Empty)
                    runningScore += decimal.Parse(tmpr.DiveScore);

                tmpr.ScoreAfterRoundNumber = runningScore;
                tmpr.ScoreAfterRound = runningScore.ToString(fmt);
            }

            return results!;
        }

        /// <summary>
        /// Ranks every diver by total score with standard competition ranking, then returns judge
        /// rows for each panel. Example: totals 300, 300 and 280 give ranks 1, 1 and 3.
        /// </summary>
        internal static IEnumerable<JudgesEvalData> GetEvalData(DivingEvent evt)
        {
            int outPlace = 1;
            int place = 1;
            decimal? lastScore = 0;
            // lastScore starts at 0, so a first diver with a total of 0 still gets place 1,
            // because outPlace already starts there.
            foreach (Diver? diver in evt.Divers.OrderByDescending(d => d.TotalScore))
            {
                if (diver.TotalScore != lastScore)
                {
                    lastScore = diver.TotalScore;
                    outPlace = place;
                }

                // CurrentRank is stored on the diver, and GetPanelEvalData later copies it into
                // each judge row.
                diver.CurrentRank = outPlace;
                place++;
            }

            // Synchro events split the judges into three fixed groups, all scored over the panel A
            // rounds. Other events score panel A and panel B over their own round lists and skip a
            // panel that has no rounds.
            if (evt.IsSynchro)
            {
                IEnumerable<JudgesEvalData> panelAEval = GetPanelEvalData(evt, true, 1);
                IEnumerable<JudgesEvalData> panelBEval = GetPanelEvalData(evt, true, 2);
                IEnumerable<JudgesEvalData> sychroEval = GetPanelEvalData(evt, true, 3);
                return panelAEval.Union(panelBEval).Union(sychroEval);
            }

            IEnumerable<JudgesEvalData> panelAEval2 = evt.PanelARounds.Any() ? GetPanelEvalData(evt, true) : new List<JudgesEvalData>();
            IEnumerable<JudgesEvalData> panelBEval2 = evt.PanelBRounds.Any() ? GetPanelEvalData(evt, false) : new List<JudgesEvalData>();
            return panelAEval2.Union(panelBEval2);
        }

        /// <summary>
        /// An iterator: none of this runs until the caller enumerates the result. For each judge in
        /// the chosen range it builds one row per diver, collects the judge's totals in sum, and
        /// then copies those totals onto every row while ranking the rows.
        /// </summary>
        private static IEnumerable<JudgesEvalData> GetPanelEvalData(DivingEvent evt, bool isPanelA, int syncGroup = 0)
        {
            int startNum = 0;
            int endNum = evt.JudgePattern.NumberOfJudges;
            string panelName = isPanelA ? "A" : "B";
            // syncGroup 0 keeps the full range 0 up to the pattern's judge count. Groups 1 to 3
            // take the zero-based slices 0–2, 3–5 and 6–10, which are judge numbers 1–3, 4–6 and
            // 7–11.
            switch (syncGroup)
            {
                case 1:
                    startNum = 0;
                    endNum = 3;
                    panelName = "EX1";
                    break;
                case 2:
                    startNum = 3;
                    endNum = 6;
                    panelName = "EX2";
                    break;
                case 3:
                    startNum = 6;
                    endNum = 11;
                    panelName = "SY";
                    break;
            }

            // judgeNum is zero-based and indexes Awards, while the JudgeNumber values in awards
            // and panel judges are one-based, hence the +1 in the comparisons.
            for (int judgeNum = startNum; judgeNum < endNum; judgeNum++)
            {
                // sum only carries this judge's totals across all divers; its header fields are
                // not returned.
                JudgesEvalData sum = new()
                {
                    JudgeNumber = (judgeNum + 1).ToString(),
                    JudgeName = evt.PanelAJudges.FirstOrDefault(pj => pj.Number == judgeNum + 1)?.FormattedName,
                    PanelName = panelName,
                    JudgeVarianceNumber = decimal.Zero,
                };

                List<JudgesEvalData> returnEval = [];
                foreach (Diver? diver in evt.Divers)
                {
                    // Divers cut before any round and alternates get no row and add nothing to the
                    // judge's totals.
                    if (diver.IsCut && diver.CutAfterRound == 0)
                        continue;

                    if (diver.IsAlternate)
                        continue;

                    JudgesEvalData judgeEval = new()
                    {
                        DiverName = diver.DisplayName + " [" + diver.DisplayTeamScoreboard + "]",
                        Rank = diver.CurrentRank,
                        RealScoreNumber = diver.TotalScore,
                        RealScore = diver.TotalScore?.ToString("0.00") ?? string.Empty
                    };

                    judgeEval.JudgeNumber = (judgeNum + 1).ToString();
                    judgeEval.JudgeName = evt.PanelAJudges.FirstOrDefault(pj => pj.Number == judgeNum + 1)?.FormattedName;
                    judgeEval.PanelName = panelName;

                    // Each dive counts as if every scoring judge gave this judge's award: award
                    // times 3 times degree of difficulty. Example: 7.0 on a 2.0 dive adds 42. A
                    // missing award makes the product null, and Sum skips it.
                    judgeEval.JudgeScoreNumber = diver.Dives.Where(dv => isPanelA ? evt.PanelARounds.Contains(dv.Order) : evt.PanelBRounds.Contains(dv.Order)).Sum(dv => (dv.Awards[judgeNum].Award * 3) * dv.DegreeOfDifficulty);
                    // The loop variable is copied into a local before the lambda below captures
                    // it.
                    int judgeNum1 = judgeNum;
                    // For each scored, non-skipped dive in the panel's rounds, this checks whether
                    // the judge's award lies within 0.85 of the average of the filtered awards in
                    // this judge's slice. Example: an average of 6.5 and an award of 7.5 differ by
                    // 1.0, which counts as outside. The result is null when the slice has no
                    // filtered awards or the judge has no award.
                    List<bool?> inMargins = diver.Dives.Where(dv => isPanelA ?
                        evt.PanelARounds.Contains(dv.Order)
                        && dv.Score.HasValue
                        && dv.DiveStatus != DiveStatus.Skipped :
                        evt.PanelBRounds.Contains(dv.Order)
                        && dv.Score.HasValue
                        && dv.DiveStatus != DiveStatus.Skipped).Select(dv =>
                        dv.FilteredAwards.Where(a => a.JudgeNumber > startNum && a.JudgeNumber <= endNum).Average(a => a.Award)
                            is decimal avg
                            ? dv.Awards.FirstOrDefault(a => a.JudgeNumber == judgeNum1 + 1) is JudgesAward jAward
                                && jAward.Award.HasValue
                                ? Math.Abs(jAward.Award.Value - avg) <= 0.85m
                                : (bool?)null
                            : null).ToList();
                    // True results count as inside and false as outside; null results count as
                    // neither.
                    sum.InsideMargin += inMargins.Count(x => x.GetValueOrDefault());
                    sum.OutsideMargin += inMargins.Count(x => x == false);

                    judgeEval.JudgeScore = judgeEval.JudgeScoreNumber?.ToString("0.00") ?? string.Empty;

                    // Only a cast-out award whose value is unique among the dive's awards counts.
                    // Missing awards compare as 0 in that uniqueness check.
                    int subHighCount = 0;
                    // This tally counts CastOut (Low) statuses into HighCount.
                    foreach (Dive dv in diver.Dives)
                        if ((isPanelA ? evt.PanelARounds.Contains(dv.Order) : evt.PanelBRounds.Contains(dv.Order))
                            && dv.Awards[judgeNum].CastOutStatus == CastOutStatus.Low)
                            if (dv.Awards.Select(a => a.Award.GetValueOrDefault()).Count(a => a == dv.Awards[judgeNum].Award.Value) == 1)
                            {
                                JudgesEvalData data = judgeEval;
                                data.HighCount++;
                                subHighCount++;
                            }

                    sum.JudgeTotalHighCount += subHighCount;

                    int subLowCount = 0;
                    // This tally counts HighCast (High) statuses into LowCount.
                    foreach (Dive dv in diver.Dives)
                        if ((isPanelA ? evt.PanelARounds.Contains(dv.Order) : evt.PanelBRounds.Contains(dv.Order))
                            && dv.Awards[judgeNum].CastOutStatus == CastOutStatus.High)
                            if (dv.Awards.Select(a => a.Award.GetValueOrDefault()).Count(a => a == dv.Awards[judgeNum].Award.Value) == 1)
                            {
                                JudgesEvalData data = judgeEval;
                                data.LowCount++;
                                subLowCount++;
                            }

                    sum.JudgeTotalLowCount += subLowCount;
                    // The mean, over this diver's eligible dives, of the absolute gap between the
                    // judge's award and the slice's filtered average. Average over an empty
                    // nullable sequence gives null, so a diver with no eligible dive is left out
                    // of the count.
                    decimal? var = diver.Dives.Where(dv => isPanelA ?
                        evt.PanelARounds.Contains(dv.Order)
                        && dv.Score.HasValue
                        && dv.DiveStatus != DiveStatus.Skipped :
                        evt.PanelBRounds.Contains(dv.Order)
                        && dv.Score.HasValue
                        && dv.DiveStatus != DiveStatus.Skipped).Average(dv =>
                        (decimal?)Math.Abs(dv.FilteredAwards.Where(a => a.JudgeNumber > startNum && a.JudgeNumber <= endNum && a.Award.HasValue).Average(a => a.Award.Value)
                            - dv.Awards[judgeNum].Award.Value));
                    if (var.HasValue)
                    {
                        sum.JudgeVarianceNumber += var.Value;
                        sum.JudgeVarianceCount += 1;
                    }
                    returnEval.Add(judgeEval);
                }

                // The per-diver averages are averaged again across divers, so each diver weighs
                // equally whatever their number of dives. With no diver counted the sum stays 0.
                sum.JudgeVarianceNumber /= Math.Max(sum.JudgeVarianceCount, 1);
                // Formatted as a percentage with two decimals in the current culture. Example: 45
                // inside and 5 outside give 90.00 %.
                sum.PercentInsideMargin = ((double)sum.InsideMargin / (sum.InsideMargin + sum.OutsideMargin)).ToString("P2");

                // Divers are ranked by the judge-based score with standard competition ranking.
                // Every row also gets the judge's totals, variance and margin figures, so each row
                // can show the judge summary.
                int rankNum = 1;
                int rankChecker = 1;
                decimal? rankScore = 0;
                foreach (JudgesEvalData? judgeEval in returnEval.OrderByDescending(d => d.JudgeScoreNumber))
                {
                    if (judgeEval.JudgeScoreNumber != rankScore)
                    {
                        rankScore = judgeEval.JudgeScoreNumber;
                        rankNum = rankChecker;
                    }

                    judgeEval.JudgeRank = rankNum;
                    judgeEval.JudgeTotalHighCount = sum.JudgeTotalHighCount;
                    judgeEval.JudgeTotalLowCount = sum.JudgeTotalLowCount;
                    judgeEval.JudgeVarianceNumber = sum.JudgeVarianceNumber;
                    judgeEval.JudgeVariance = sum.JudgeVarianceNumber.ToString("0.00");
                    judgeEval.PercentInsideMargin = sum.PercentInsideMargin;
                    rankChecker++;
                    yield return judgeEval;
                }
            }
        }

        /// <summary>
        /// Returns an empty list for a null event. Otherwise it builds rows for the non-alternate
        /// divers, one group per sub-event, and ranks them in place. The rows are added to results
        /// before ranking, so the ranks show up through the same objects.
        /// </summary>
        internal static IList<Results> GetResults(DivingEvent? divingEvent)
        {
            List<Results> results = [];
            if (divingEvent != null)
            {
                string fmt = "0.00";
                if (divingEvent.JudgePattern != null && divingEvent.JudgePattern.NumberOfJudges == 2)
                    fmt = "0.000";

                foreach (IGrouping<int, Diver> group in divingEvent.Divers.Where(d => !d.IsAlternate).GroupBy(d => d.SubEventKey))
                {
                    // The group's best total feeds GetAllDives' points-behind values, so divers
                    // are measured against their own sub-event only.
                    decimal? firstPlaceScore = group.Max(d => d.TotalScore);
                    List<Results> groupResults = group.SelectMany((Diver diver) => GetAllDives(diver, firstPlaceScore)).ToList();

                    results.AddRange(groupResults);

                    // For each round, rows are ranked by that dive's score and by the running
                    // total after that round. The points behind for the round are measured from
                    // the round's best running total.
                    for (int roundNumber = groupResults.Max(d => d.RoundNumber); roundNumber > 0; roundNumber--)
                    {
                        List<Results> roundReps = groupResults.Where(d => d.RoundNumber == roundNumber).ToList();
                        int rank = 1;
                        int checker = 1;
                        decimal? lastScore = 0;
                        // A diver has several rows, so lastId keeps a second row of the same diver
                        // from being counted as a tie or from advancing the next rank.
                        int lastId = int.MinValue;
                        foreach (Results rep in roundReps.OrderByDescending(d => d.DiveScoreNumber))
                        {
                            string temp = string.Empty;
                            if (rep.DiveScoreNumber != lastScore)
                            {
                                lastScore = rep.DiveScoreNumber;
                                rank = checker;
                            }
                            else if (rep.Id != lastId)
                            {
                                temp = "T";
                                roundReps.Where(d => d.Id == lastId).ToList().ForEach(dv => dv.DiveRank += dv.DiveRank.EndsWith('T') ? string.Empty : "T");
                            }

                            rep.DiveRankNumber = rank;
                            rep.DiveRank = rank + temp;

                            if (rep.Id != lastId)
                                checker++;

                            lastId = rep.Id;
                        }

                        rank = 1;
                        checker = 1;
                        lastScore = 0;
                        lastId = int.MinValue;
                        // Reusing firstPlaceScore is harmless here, since the group's GetAllDives
                        // call has already used its value.
                        firstPlaceScore = roundReps.Max(d => d.ScoreAfterRoundNumber);

                        foreach (Results rep in roundReps.OrderByDescending(d => d.ScoreAfterRoundNumber))
                        {
                            rep.DivePointsBehindNumber = firstPlaceScore - rep.ScoreAfterRoundNumber ?? 0.0m;
                            rep.DivePointsBehind = (firstPlaceScore - rep.ScoreAfterRoundNumber ?? 0.0m).ToString(fmt);

                            string temp = string.Empty;
                            if (rep.ScoreAfterRoundNumber != lastScore)
                            {
                                lastScore = rep.ScoreAfterRoundNumber;
                                rank = checker;
                            }
                            else if (rep.Id != lastId)
                            {
                                temp = "T";
                                roundReps.Where(d => d.Id == lastId).ToList().ForEach(dv => dv.OverallRoundRank += dv.OverallRoundRank.EndsWith('T') ? string.Empty : "T");
                            }

                            rep.OverallRoundRankNumber = rank;
                            rep.OverallRoundRank = rank + temp;

                            if (rep.Id != lastId)
                                checker++;

                            lastId = rep.Id;
                        }
                    }

                    // The final ranking sorts all rows of the group by total; disqualified divers,
                    // at -1, sort last. The sort is stable, so a diver's rows stay together in
                    // dive order and checker2 advances once per diver.
                    int rank2 = 1;
                    int checker2 = 1;
                    decimal? lastScore2 = 0;
                    int lastId2 = int.MinValue;
                    foreach (Results rep in groupResults.OrderByDescending(d => d.ScoreNumber))
                    {
                        string temp = string.Empty;
                        if (rep.ScoreNumber != lastScore2)
                        {
                            lastScore2 = rep.ScoreNumber;
                            rank2 = checker2;
                        }
                        else if (rep.Id != lastId2)
                        {
                            temp = "T";
                            groupResults.Where(d => d.Id == lastId2).ToList().ForEach((Results dv) =>
                            {
                                dv.Rank += !dv.Rank.EndsWith('T') ? "T" : string.Empty;
                            });
                        }

                        rep.RankNumber = rank2;
                        rep.Rank = rank2 + temp;
                        if (rep.Id != lastId2)
                            checker2++;

                        lastId2 = rep.Id;
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// A start list has no leader, so points behind are 0. Alternates are included here and
        /// sort after every ordered diver, and each diver's rows stay in dive order because the
        /// sort is stable.
        /// </summary>
        internal static IList<Results> GetStartListData(DivingEvent divingEvent)
        {
            return [.. divingEvent.Divers.SelectMany((Diver diver) => GetAllDives(diver, null)).OrderBy(d => d.OrderNumber)];
        }
    }
}
