/*
 * Writes one heat's results as a semicolon-separated text file in a 6-lane meet management format.
 * ExportRace builds the file name from the session, event, heat, round and race numbers and adds a
 * header line. It then writes one line for each lane number 1 to 12, filling a MeetManagement6Lane
 * record from the lane's finish time, mapped split pad times, backup button times, reaction time
 * and relay exchange times before turning it into text. GetExchangeLengths supplies the three
 * length counts at which relay exchanges are looked up. Any exception during the export is logged
 * rather than thrown, so the caller sees a failure only in the log.
 */
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Properties;
using Microsoft.Extensions.Logging;
using System.IO;

namespace LanviTia.Gen7.Swimming.WpfCommon.Services.MeetMgmtExport
{
    /// <summary>
    /// Service to export race data in the format required by Meet Mgmt 6 lane instances
    /// </summary>
    public static class MeetMgmtExportService
    {
        /// <summary>
        /// Exports a SwimHeat to the 6-lane Meet Mgmt file format (.gen)
        /// </summary>
        /// <param name="thisHeat">The heat to export</param>
        /// <param name="exportPath">The directory to write the file to</param>
        /// <param name="logger">Logger for export failures</param>
        public static void ExportRace(SwimHeat thisHeat, string exportPath, ILogger logger)
        {
            // A missing export directory ends the export silently, with nothing written and
            // nothing logged.
            if (!Directory.Exists(exportPath))
            {
                return;
            }

            // Everything from here, the file write included, sits inside one try, so a bad heat
            // logs an error instead of reaching the caller; a zero pool length in
            // GetExchangeLengths is one example.
            try
            {
                // The round letter is used in both the file name and the header. A Custom round
                // inserts its CustomRound text as it is, and any other round, finals included,
                // maps to F.
                var roundStr = thisHeat.Round switch
                {
                    EventRound.Preliminary => "P",
                    EventRound.Semifinal => "S",
                    EventRound.Custom => thisHeat.CustomRound,
                    _ => "F"
                };

                // Filename: SESSION-EVENT-HEAT+ROUND+RACE.gen
                var filename = $"{thisHeat.SwimEvent.SessionId:D3}-{thisHeat.SwimEvent.EventNumber:D3}-{thisHeat.HeatNumber:D2}{roundStr}{thisHeat.RaceNumber:D4}.gen";

                // The list ends with 13 lines: the header, then one line for each lane number 1 to
                // 12. For the name, session 1, event 12, heat 3, a final and race 45 give
                // 001-012-03F0045.gen.
                var lines = new List<string>();

                // Determine maximum split records per lane
                var maxSplitsPerLane = thisHeat.Lanes
                    .DefaultIfEmpty(new Lane { SplitTimes = new System.Collections.ObjectModel.ObservableCollection<SplitTime>() })
                    .Max(l => l.SplitTimes.Count);

                // Minimum of 1 for the finish time
                if (maxSplitsPerLane == 0)
                {
                    // maxSplitsPerLane counts every split in the busiest lane, disregarded ones
                    // included, and DefaultIfEmpty keeps Max from throwing on a heat with no
                    // lanes. Forcing 1 here leaves one slot for the finish time and selects the
                    // finish-only branch below.
                    maxSplitsPerLane = 1;
                }

                // Header line: EventNumber;HeatNumber;Splits;RoundType;TimingResolution;ApplicationTitle;SoftwareVersion
                lines.Add($"{thisHeat.SwimEvent.EventNumber};{thisHeat.HeatNumber};{maxSplitsPerLane};{roundStr};{(int)thisHeat.TimingResolution};{Resources.ApplicationTitle};{SwimmingConstants.FormattedVersion}");

                // Lane lines (lanes 1-12)
                for (var i = 1; i <= 12; i++)
                {
                    // Lanes are matched by LaneNumber, not by position, so lanes numbered outside
                    // 1 to 12 are never exported and a missing number becomes an empty line.
                    var thisLane = thisHeat.Lanes.FirstOrDefault(l => l.LaneNumber == i);
                    // A turned-off lane is written the same way as an absent one. The empty line
                    // is 0 followed by maxSplitsPerLane + 7 semicolons, for example 11 semicolons
                    // when maxSplitsPerLane is 4.
                    if (thisLane is null || thisLane.IsTurnedOff)
                    {
                        // Empty lane
                        lines.Add("0" + new string(';', maxSplitsPerLane + 7));
                        continue;
                    }

                    // This is the greatest Length among non-disregarded splits across all lanes of
                    // the heat, or 0 if there are none. It is the scale for mapping each split
                    // length onto a slot, and it is the same for every lane.
                    var maxSplitLength = thisHeat.Lanes
                        .DefaultIfEmpty(new Lane { SplitTimes = new System.Collections.ObjectModel.ObservableCollection<SplitTime>() })
                        .Max(l => l.SplitTimes.Where(spl => !spl.DisregardThisSplit).DefaultIfEmpty(new SplitTime { Length = 0 }).Max(sp => sp.Length));

                    // nextLength is the running slot counter for this lane's splits, and it is
                    // reused later as the index into RelayExchanges.
                    var nextLength = 0;
                    // Place is 255 for a disqualification, which wins over a no-show, and 0 for a
                    // no-show. Otherwise it is the place in the heat, or 255 when no place is set.
                    // The medley leg flag is set only for a medley relay while CurrentMedleyLeg is
                    // below 4.
                    var spltRec = new MeetManagement6Lane(maxSplitsPerLane, (int)thisHeat.Round)
                    {
                        Place = thisLane.IsDisqualified ? (byte)255 : thisLane.IsNoShow ? (byte)0 : (byte)(thisLane.PlaceInHeatNumber ?? 255),
                        IsMedleyRelayLeg = (thisHeat.SwimEvent.IsMedleyRelay && thisHeat.SwimEvent.IsRelay == true && thisHeat.CurrentMedleyLeg < 4)
                    };

                    // Order is filled only for relays with a nonzero StrokeId in the final race
                    // round. A RelayTeam that is not a whole number gives 0.
                    if ((thisHeat.SwimEvent.IsRelay == true) && (thisHeat.SwimEvent.StrokeId is not 0) && (thisHeat.RoundIgnoringMedleyLegs == EventRound.FinalRace))
                    {
                        spltRec.Order = int.TryParse(thisLane.RelayTeam, out var order) ? order : 0;                        
                    }

                    // With a single slot, the finish time goes into Splits[0] and split times are
                    // not read.
                    if (maxSplitsPerLane == 1)
                    {
                        //No splits - just the finish time
                        if (thisLane.OfficialFinishTime.HasValue)
                        {
                            spltRec.Splits[0] = (uint)thisLane.OfficialFinishTime.Value.TotalMilliseconds;
                        }
                    }
                    else
                    {
                        // Splits - only non-disregarded splits
                        foreach (var split in thisLane.SplitTimes.Where(spl => !spl.DisregardThisSplit))
                        {
                            // location stays 0 when maxSplitLength is 0, which avoids a division
                            // by zero.
                            var location = 0;

                            if (maxSplitLength > 0)
                            {
                                // Integer scaling maps the split's length to a slot from 0 to
                                // maxSplitsPerLane. Example: with maxSplitsPerLane 4 and
                                // maxSplitLength 8, lengths 2, 4, 6 and 8 give locations 1, 2, 3
                                // and 4.
                                location = (split.Length * maxSplitsPerLane) / maxSplitLength;
                            }

                            // Protect some bounds (like broken file from timing system)
                            if ((nextLength <= maxSplitsPerLane) && (location <= maxSplitsPerLane))
                            {
                                // nextLength only moves forward to location, never back, so each
                                // accepted split takes a slot after the previous one. In the
                                // example, length 2 is written at index 0 and leaves nextLength at
                                // 2, then length 4 is written at index 1. Two splits with the same
                                // location therefore land in consecutive slots.
                                while (location > nextLength)
                                {
                                    nextLength++;
                                }

                                if (split.PadTime.HasValue)
                                {
                                    // Slots are 1-based here, so slot n is stored at index n-1. A
                                    // split mapped to slot 0, such as length 0, has no slot and
                                    // its pad time is not written.
                                    if (nextLength > 0)
                                    {
                                        spltRec.Splits[nextLength - 1] = (uint)split.PadTime.Value.TotalMilliseconds;
                                    }
                                }

                                // The counter advances even when no pad time was written, so that
                                // slot keeps whatever value it already had.
                                nextLength++;
                            }
                        }

                        // Finish time is always the last split
                        if (thisLane.OfficialFinishTime.HasValue)
                        {
                            // The finish time overwrites the last element, so a split mapped to
                            // the last slot, like length 8 above, keeps only the finish time.
                            spltRec.Splits[^1] = (uint)thisLane.OfficialFinishTime.Value.TotalMilliseconds;
                        }
                    }

                    // Backup timer arrival times
                    if (thisLane.BackupATime.HasValue) spltRec.Buttons[0] = (uint)thisLane.BackupATime.Value.TotalMilliseconds;
                    if (thisLane.BackupBTime.HasValue) spltRec.Buttons[1] = (uint)thisLane.BackupBTime.Value.TotalMilliseconds;
                    if (thisLane.BackupCTime.HasValue) spltRec.Buttons[2] = (uint)thisLane.BackupCTime.Value.TotalMilliseconds;

                    // Start reaction time
                    if (thisLane.StartReaction.HasValue)
                    {
                        spltRec.StartReaction = (uint)thisLane.StartReaction.Value.TotalMilliseconds;
                    }

                    // Relay exchanges (1st, 2nd, 3rd exchanges at 25%, 50%, 75% of race distance)
                    // Relay leg values as short (int16)

                    var exchanges = GetExchangeLengths(thisHeat.Distance, thisHeat.PoolLength);
                    // Exchange values start at index maxSplitsPerLane - 4, so with 8 slots they go
                    // to indices 4, 5 and 6. With fewer than 4 slots, no exchange is written.
                    nextLength = maxSplitsPerLane - 4;
                    if (nextLength >= 0)
                    {                                                
                        foreach (var length in exchanges)
                        {
                            // An exchange is found by an exact match between a non-disregarded
                            // split's Length and a length count from GetExchangeLengths.
                            var split = thisLane.SplitTimes.FirstOrDefault(s => s.Length == length && !s.DisregardThisSplit);
                            if ((split is not null) && (split.RelayTime != null) && (nextLength < spltRec.RelayExchanges.Length))
                            {
                                spltRec.RelayExchanges[nextLength] = (short)split.RelayTime.Value.TotalMilliseconds;
                            }
                            else if (nextLength < spltRec.RelayExchanges.Length)
                            {
                                // 32767, the largest short, marks an exchange with no matching
                                // split or no relay time. Indices past the end of RelayExchanges
                                // are skipped.
                                spltRec.RelayExchanges[nextLength] = 32767;
                            }

                            nextLength++;
                        }
                    }

                    // The record produces the lane's line, formatted for the heat's timing
                    // resolution.
                    lines.Add(spltRec.GetSemiColonString(thisHeat.TimingResolution));
                }

                // WriteAllLines replaces any existing file with the same name, so exporting the
                // same heat again overwrites the earlier file.
                File.WriteAllLines(Path.Combine(exportPath, filename), lines);
            }
            catch (Exception ex)
            {                
                // Failures are only logged. A failure raised before this final write leaves no
                // file behind.
                logger.LogError(ex, "Export Race Failed");
            }
        }

        /// <summary>
        /// Gets the race distances where exchanges occur (at 25%, 50%, 75% of race distance).
        /// </summary>
        private static List<int> GetExchangeLengths(int raceDistance, int poolLength, int numberOfSwimmers = 4)
        {
            var exchanges = new List<int>();
            // The division is integer throughout. A 200 race in a 25 pool with 4 swimmers gives 8
            // lengths and 2 per swimmer, so exchanges fall at 2, 4 and 6. Any remainder is
            // dropped, and a zero poolLength or numberOfSwimmers throws DivideByZeroException.
            var delimation = (raceDistance / poolLength) / numberOfSwimmers;
            for (var i = 1; i <= 3; i++)
            {
                // Exactly three values are returned, whatever numberOfSwimmers is.
                exchanges.Add(i * delimation);
            }

            return exchanges;
        }
    }
}
