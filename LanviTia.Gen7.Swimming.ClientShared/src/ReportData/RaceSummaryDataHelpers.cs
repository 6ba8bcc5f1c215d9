/*
 * Flattens one heat into RaceSummaryData rows for a race summary report. GetRaceSummaryData walks
 * the heat's active lanes in lane-number order and, for each, asks GetRaceData for a lane row and
 * one row per split, then GetExchangeData for relay exchange rows or a placeholder. After each
 * lane it sets RelayStatus on that lane's exchange rows, and after all lanes it stamps two
 * report-wide flags onto every row. Both private builders format every time with the heat's
 * TimingResolution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.ReportData;
using MoreLinq;
using static System.StringComparison;

namespace LanviTia.Gen7.Swimming.ClientShared.ReportData
{
    public static class RaceSummaryDataHelpers
    {
        /// <summary>
        /// Builds one exchange row, marked IsRelayExchange. With a null exchange it still yields a
        /// row: ExchangeTime becomes null because the null-conditional skips the whole call, Length
        /// is 0 and LengthString empty, which is how placeholders are recognised later.
        /// </summary>
        private static RaceSummaryData GetExchangeData(SwimHeat currentHeat, Lane lane, SplitTime exchange)
        {
            SwimEvent theEvent = currentHeat.SwimEvent;
            RaceSummaryData returnValue = new RaceSummaryData();
            Athlete athlete = lane.Athlete;
                
            returnValue.IsRelayExchange = true;
            returnValue.AthleteName = athlete?.FormattedName ?? string.Empty;
            returnValue.TeamAbbrev = athlete?.Team?.Abbreviation ?? string.Empty;
            // Lane numbers pass through when the heat starts at LaneOne and are otherwise reduced
            // by one, so lane 3 is reported as 2.
            returnValue.LaneNumber = (currentHeat.FirstLane == FirstLane.LaneOne) ? lane.LaneNumber : lane.LaneNumber - 1;
            returnValue.PlaceString = lane.PlaceInHeat;
            // A lane with no numeric place gets int.MaxValue, which puts it after every placed
            // lane in an ascending sort on PlaceNumber.
            returnValue.PlaceNumber = lane.PlaceInHeatNumber ?? int.MaxValue;
            returnValue.SortValue = lane.PlaceInHeatSortValue;
            returnValue.IsDisqualified = lane.IsDisqualified;
            returnValue.IsNoShow = lane.IsNoShow;
            returnValue.IsExhibition = lane.IsExhibition;
            returnValue.IsTurnedOff = lane.IsTurnedOff;
            returnValue.BackupTimeA = lane.BackupATime.ToTimeString(currentHeat.TimingResolution);
            returnValue.BackupTimeB = lane.BackupBTime.ToTimeString(currentHeat.TimingResolution);
            returnValue.BackupTimeC = lane.BackupCTime.ToTimeString(currentHeat.TimingResolution);
            returnValue.CalcuatedBackupTime = lane.CalculatedBackupTime.ToTimeString(currentHeat.TimingResolution);
            returnValue.OfficialTime = lane.OfficialFinishTime.ToTimeString(currentHeat.TimingResolution);
            // Both operands are nullable TimeSpans, so the difference is null when either time is
            // missing.
            returnValue.PadToBackupDifference =
                (lane.OfficialFinishTime - lane.CalculatedBackupTime).ToTimeString(currentHeat.TimingResolution);
            returnValue.ExchangeTime = exchange?.RelayTime.ToTimeString(currentHeat.TimingResolution);
            returnValue.Length = exchange?.Length ?? 0;
            returnValue.LengthString = exchange?.LengthString ?? string.Empty;
            returnValue.EventNumber = theEvent.EventNumber;
            returnValue.HeatNumber = currentHeat.HeatNumber;
            returnValue.RaceNumber = currentHeat.RaceNumber;
            returnValue.EventTitle = theEvent.EventDescriptionAndRound;
            returnValue.MeetTitle = theEvent.Session?.SwimMeet?.ToString() ?? string.Empty;
            returnValue.SessionTitle = theEvent.Session?.ToString() ?? string.Empty;
            returnValue.DiscardBackupA = lane.DiscardBackupATime;
            returnValue.DiscardBackupB = lane.DiscardBackupBTime;
            returnValue.DiscardBackupC = lane.DiscardBackupCTime;
            returnValue.IsManualTime = lane.IsManaualFinishTime;
            returnValue.IsPromotedBackup = lane.IsPromotedBackupTime;
            // Every exchange row starts as OK; GetRaceSummaryData later changes it to EARLY or
            // blank per lane.
            returnValue.RelayStatus = "OK";
            return returnValue;
        }

        /// <summary>
        /// Builds one non-exchange row. A null split gives the lane's summary row, marked by Length
        /// -1; a split gives a row with that split's cumulative and subtractive times, unless it is
        /// flagged DisregardThisSplit, in which case those time and length fields stay unset.
        /// </summary>
        private static RaceSummaryData GetRaceData(SwimHeat currentHeat, Lane lane, SplitTime split)
        {
            SwimEvent theEvent = currentHeat.SwimEvent;
            RaceSummaryData returnValue = new RaceSummaryData();
            Athlete athlete = lane.Athlete;

            returnValue.AthleteName = athlete?.FormattedName ?? string.Empty;
            returnValue.TeamAbbrev = athlete?.Team?.Abbreviation ?? string.Empty;
            returnValue.LaneNumber = (currentHeat.FirstLane == FirstLane.LaneOne) ? lane.LaneNumber : lane.LaneNumber - 1;
            returnValue.PlaceString = lane.PlaceInHeat;
            returnValue.PlaceNumber = lane.PlaceInHeatNumber ?? int.MaxValue;
            returnValue.SortValue = lane.PlaceInHeatSortValue;
            returnValue.IsDisqualified = lane.IsDisqualified;
            returnValue.IsNoShow = lane.IsNoShow;
            returnValue.IsExhibition = lane.IsExhibition;
            returnValue.BackupTimeA = lane.BackupATime.ToTimeString(currentHeat.TimingResolution);
            returnValue.BackupTimeB = lane.BackupBTime.ToTimeString(currentHeat.TimingResolution);
            returnValue.BackupTimeC = lane.BackupCTime.ToTimeString(currentHeat.TimingResolution);
            returnValue.DiscardBackupA = lane.DiscardBackupATime;
            returnValue.DiscardBackupB = lane.DiscardBackupBTime;
            returnValue.DiscardBackupC = lane.DiscardBackupCTime;
            returnValue.IsTurnedOff = lane.IsTurnedOff;
            returnValue.IsManualTime = lane.IsManaualFinishTime;
            returnValue.IsPromotedBackup = lane.IsPromotedBackupTime;
            returnValue.CalcuatedBackupTime = lane.CalculatedBackupTime.ToTimeString(currentHeat.TimingResolution);
            // The superseded pad time is shown only when the official time was entered manually or
            // promoted from a backup.
            returnValue.OriginalPadTime = (lane.IsManaualFinishTime || lane.IsPromotedBackupTime)
                ? lane.OriginalOfficialFinishTime.ToTimeString(currentHeat.TimingResolution)
                : string.Empty;

            if (split != null)
            {
                if (!split.DisregardThisSplit)
                {
                    returnValue.CumulativeTime = split.PadTime.ToTimeString(currentHeat.TimingResolution);
                    returnValue.SubtractiveTime = split.SubtractiveTime.ToTimeString(currentHeat.TimingResolution);
                    returnValue.Length = split.Length;
                    returnValue.LengthString = split.LengthString;
                }
            }
            else
            {
                returnValue.Length = -1; // Final line
            }

            returnValue.OfficialTime = lane.OfficialFinishTime.ToTimeString(currentHeat.TimingResolution);
            returnValue.PadToBackupDifference =
                (lane.OfficialFinishTime - lane.CalculatedBackupTime).ToTimeString(currentHeat.TimingResolution);

            // The asterisk marks a large pad-to-backup gap. Example: official 1:02.50, backup
            // 1:02.10 and interval 0.30 give an absolute gap of 0.40, at least 0.30, so the prefix
            // is added; an interval of zero or less switches this comparison off.
            bool requiresAsterisk = false;

            if (lane.OfficialFinishTime.HasValue &&
                lane.CalculatedBackupTime.HasValue &&
                currentHeat.BackupComparisonInterval > TimeSpan.Zero &&
                (lane.OfficialFinishTime.Value - lane.CalculatedBackupTime.Value).Duration() >=
                    currentHeat.BackupComparisonInterval)
            {
                requiresAsterisk = true;
            }
            else if (lane.CalculatedBackupTime.HasValue && !lane.OfficialFinishTime.HasValue)
            {
                // Flagged too when a backup time exists but no official time does; both times
                // present with a gap under the interval leaves no asterisk.
                requiresAsterisk = true;
            }

            if (requiresAsterisk)
            {
                returnValue.PadToBackupDifference = "*" + returnValue.PadToBackupDifference;
            }

            returnValue.EventNumber = theEvent.EventNumber;
            returnValue.HeatNumber = currentHeat.HeatNumber;
            returnValue.RaceNumber = currentHeat.RaceNumber;
            returnValue.EventTitle = theEvent.EventDescriptionAndRound;
            returnValue.MeetTitle = theEvent.Session?.SwimMeet?.ToString() ?? string.Empty;
            returnValue.SessionTitle = theEvent.Session?.ToString() ?? string.Empty;
            returnValue.StartReaction = lane.StartReaction.ToTimeString(currentHeat.TimingResolution);
            returnValue.RaceStartTime = string.Empty;
            if (currentHeat.StartTime.HasValue)
            {
                // The stored start time is declared Local, so ToLocalTime leaves its value
                // unchanged; "F" then renders the current culture's full date and time pattern.
                DateTime theTime = DateTime.SpecifyKind(currentHeat.StartTime.Value, DateTimeKind.Local);
                DateTime localTime = theTime.ToLocalTime();
                string formattedTime = localTime.ToString("F");
                returnValue.RaceStartTime = formattedTime;
            }

            returnValue.StartType = currentHeat.StartType.ToString();

            return returnValue;
        }

        /// <summary>
        /// Returns an empty list for a null heat or one without lanes. For each active lane the
        /// rows come in this order: the lane row with Length -1, split rows sorted by length, then
        /// exchange rows.
        /// </summary>
        public static IList<RaceSummaryData> GetRaceSummaryData(SwimHeat currentHeat)
        {
            List<RaceSummaryData> returnList = new List<RaceSummaryData>();
            if (currentHeat?.Lanes == null || currentHeat.Lanes.Count == 0)
            {
                return returnList;
            }

            // Decided over all lanes, active or not: any split with a RelayTime makes the heat a
            // relay, which later forces a placeholder for relay lanes lacking real exchanges.
            bool isRelayEvent = currentHeat.Lanes.Any(l => l.SplitTimes.Any(s => s.RelayTime.HasValue));

            foreach (Lane lane in currentHeat.Lanes.Where(l => l.IsActive).OrderBy(ln => ln.LaneNumber))
            {
                returnList.Add(GetRaceData(currentHeat, lane, null));

                if (!lane.IsTurnedOff)
                {
                    // Disregarded splits still produce rows here, only without times; a turned-off
                    // lane gets just its lane row and one placeholder exchange row.
                    returnList.AddRange(from sp in lane.SplitTimes orderby sp.Length select
                        GetRaceData(currentHeat, lane, split: sp));
                }

                if (!lane.IsTurnedOff)
                {
                    // Unlike the split rows, exchange rows skip disregarded splits and splits
                    // without a RelayTime.
                    List<RaceSummaryData> exchangeData = (from sp in lane.SplitTimes
                        where sp.RelayTime.HasValue && !sp.DisregardThisSplit orderby sp.Length select
                        GetExchangeData(currentHeat, lane, exchange: sp)).ToList();
                    // In a relay heat a lane with no usable exchange gets a single placeholder;
                    // outside a relay heat such a lane gets no exchange rows.
                    if (isRelayEvent && !exchangeData.Any())
                    {
                        returnList.Add(GetExchangeData(currentHeat, lane, null));
                    }
                    else
                    {
                        returnList.AddRange(exchangeData);
                    }
                }
                else
                {
                    returnList.Add(GetExchangeData(currentHeat, lane, null));
                }

                // Status pass over exchange rows whose LaneNumber equals this lane's number. If
                // any real exchange (Length above 0) has a time string beginning with a minus
                // sign, all of them become EARLY. The Length check runs first, so placeholders
                // with a null ExchangeTime never reach StartsWith.
                if (returnList.Any(d => d.LaneNumber == lane.LaneNumber && d.IsRelayExchange
                                                                        && d.Length > 0 && d.ExchangeTime.StartsWith("-",
                                                                            Ordinal)))
                {
                    returnList.Where(d => d.LaneNumber == lane.LaneNumber && d.IsRelayExchange).ForEach(d =>
                        d.RelayStatus = "EARLY");
                }
                else if (returnList.Where(d => d.LaneNumber == lane.LaneNumber && d.IsRelayExchange)
                    .All(d => d.Length == 0))
                {
                    // Reached when only placeholders (Length 0) match, so their status is blanked;
                    // in every other case the rows keep OK.
                    returnList.Where(d => d.LaneNumber == lane.LaneNumber && d.IsRelayExchange).ForEach(d =>
                        d.RelayStatus = string.Empty);
                }
            }

            // Any official time string longer than 7 characters, such as the 8-character 10:02.45,
            // sets RequiresLongTimes on every row.
            bool requiresLongTimes = returnList.Any(d => d.OfficialTime.Length > 7);
            // Recomputed from the final rows: true only if some exchange row kept OK or EARLY, so
            // a heat whose exchange rows were all blanked placeholders does not count as a relay.
            bool isThisRelayEvent = returnList.Any(d => !string.IsNullOrWhiteSpace(d.RelayStatus));

            // When both flags are false the rows are left untouched, keeping whatever values
            // RaceSummaryData starts with.
            if (requiresLongTimes || isThisRelayEvent)
            {
                returnList.ForEach(d =>
                {
                    d.RequiresLongTimes = requiresLongTimes;
                    d.IsRelayEvent = isThisRelayEvent;
                });
            }

            return returnList;
        }
    }
}
