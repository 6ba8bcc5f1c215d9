/*
 * Writes one heat as a semicolon-separated .gen text file: a header line, then twelve lane lines.
 * The number of split columns is the largest split count of any lane, and at least one. Each
 * lane's times, in milliseconds, go into a MeetManagement6Lane whose string form becomes the line.
 * Splits are spread over the columns by length, and relay exchange times are found at the lengths
 * GetExchangeLengths computes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Properties;
using Microsoft.Extensions.Logging;


namespace LanviTia.Gen7.Swimming.ClientShared.Services.MeetMgmtExport;

public static class MeetMgmtExportService
{
  /// <summary>
  /// Integer division gives the lengths each swimmer covers, and the three exchange points are its
  /// first three multiples; e.g. 400 in a 25 pool with 4 swimmers gives 4, so 4, 8, 12, while 50 in
  /// a 50 pool gives 0, 0, 0.
  /// </summary>
  private static List<int> GetExchangeLengths(int raceDistance,
    int poolLength,
    int numberOfSwimmers = 4)
  {
    var lengths = new List<int>();
    var raceLength = raceDistance / poolLength / numberOfSwimmers;

    //x4
    for (var i = 1; i <= 3; i++) lengths.Add(i * raceLength);

    return lengths;
  }

  /// <summary>
  ///   Exports a race to a gen file in the MeetMgmt format
  /// </summary>
  public static void ExportRace(SwimHeat thisHeat, string exportPath, ILogger logger)
  {
    // A missing export folder returns without writing, and any later failure is logged rather than
    // thrown.
    if (!Directory.Exists(exportPath)) return;

    try
    {
      var round = thisHeat.Round switch
      {
        CommonData.Enums.EventRound.Prelims => "P",
        CommonData.Enums.EventRound.Sem => "S",
        _ => "F"
      };
      // E.g. session 2, event 15, heat 3, prelims, race 42 gives 002-015-03P0042.gen.
      var fileName =
        $"{thisHeat.SwimEvent.SessionId:D3}-{thisHeat.SwimEvent.EventNumber:D3}-{thisHeat.HeatNumber:D2}{round}{thisHeat.RaceNumber:D4}.gen";
      var sessionList = new List<string>();

      // Disregarded splits are counted too; a heat with no lanes yields 0, which becomes 1 so the
      // finish time still has a column.
      var mostSplitTimes = thisHeat.Lanes.DefaultIfEmpty(new Lane
      {
        SplitTimes = []
      }).Max(l => l.SplitTimes.Count);
      if (mostSplitTimes == 0)
        mostSplitTimes = 1;

      // Header fields: event, heat, split column count, round letter, 100, then the application
      // title and version.
      sessionList.Add($"{thisHeat.SwimEvent.EventNumber}" +
                      $";{thisHeat.HeatNumber}" +
                      $";{mostSplitTimes}" +
                      $";{round}" +
                      $";100;{Resources.ApplicationTitle};{SwimmingConstants.FormattedVersion}");

      for (var i = 1; i <= 12; i++)
      {
        var lane = thisHeat.Lanes.FirstOrDefault(l => l.LaneNumber == i);

        if (lane == null || lane.IsTurnedOff)
        {
          // A missing or turned-off lane gets 0 followed by the split column count plus 7
          // semicolons, e.g. eight for one column.
          sessionList.Add($"0{new string(';', mostSplitTimes + 7)}");
          continue;
        }

        var longestSplitLength = lane.SplitTimes.Where(spl => !spl.DisregardThisSplit).DefaultIfEmpty(new SplitTime
        {
          Length = 0
        }).Max(sp => sp.Length);

        var lastIndex = 0;
        var meetMgmtPro200Lane = new MeetManagement6Lane(mostSplitTimes, 3);
        // Disqualification takes priority over no-show; with neither and no place, the lane
        // object's default Place is kept.
        if (lane.IsDisqualified)
          meetMgmtPro200Lane.Place = 255;
        else if (lane.IsNoShow)
          meetMgmtPro200Lane.Place = 0;
        else if (lane.PlaceInHeatNumber.HasValue)
          meetMgmtPro200Lane.Place = (byte)lane.PlaceInHeatNumber.Value;

        //filling in 50s
        if (mostSplitTimes == 1)
        {
          // With a single column, only the official finish fills it.
          if (lane.OfficialFinishTime != null)
            meetMgmtPro200Lane.Splits[0] = (uint)lane.OfficialFinishTime.Value.TotalMilliseconds;
        }
        else
        {
          foreach (var split in lane.SplitTimes.Where(spl => !spl.DisregardThisSplit))
          {
            var splitPad = 0;
            // Maps a split's length onto a column in proportion; with 4 columns and a longest
            // length of 8, lengths 2, 4, 6, 8 give 1, 2, 3, 4 and their PadTimes land in Splits[0]
            // to Splits[3].
            if (longestSplitLength > 0)
              splitPad = split.Length * mostSplitTimes / longestSplitLength;

            if (lastIndex > mostSplitTimes || splitPad > mostSplitTimes)
              continue;
            // lastIndex moves up to the split's column, or stays one past the last slot written,
            // so two splits never share a slot and skipped slots keep their default.
            for (; splitPad > lastIndex; lastIndex++) ;

            if (split.PadTime.HasValue && lastIndex > 0)
              meetMgmtPro200Lane.Splits[lastIndex - 1] = (uint)split.PadTime.Value.TotalMilliseconds;

            lastIndex++;
          }
        }

        // The official finish always takes the last split column, overwriting any split placed
        // there.
        if (lane.OfficialFinishTime != null)
          meetMgmtPro200Lane.Splits[^1] = (uint)lane.OfficialFinishTime.Value.TotalMilliseconds;
        if (lane.BackupATime != null)
          meetMgmtPro200Lane.Buttons[0] = (uint)lane.BackupATime.Value.TotalMilliseconds;
        if (lane.BackupBTime != null)
          meetMgmtPro200Lane.Buttons[1] = (uint)lane.BackupBTime.Value.TotalMilliseconds;
        if (lane.BackupCTime != null)
          meetMgmtPro200Lane.Buttons[2] = (uint)lane.BackupCTime.Value.TotalMilliseconds;
        if (lane.StartReaction != null)
          meetMgmtPro200Lane.StartReaction = (uint)lane.StartReaction.Value.TotalMilliseconds;

        var exchangeLengths = GetExchangeLengths(thisHeat.Distance, thisHeat.PoolLength);
        // Exchanges start at the column count minus 4 and are written only with at least 4
        // columns; with exactly 4 they go to indices 0, 1 and 2, bounded by the exchange array's
        // length.
        lastIndex = mostSplitTimes - 4;
        if (lastIndex >= 0)
        {
          //filling in 4x
          foreach (var length in exchangeLengths)
          {
            var split = lane.SplitTimes
              .FirstOrDefault(s => s.Length == length && !s.DisregardThisSplit);

            // A missing or disregarded exchange split, or one without a relay time, is written as
            // 32767.
            if (split?.RelayTime != null && lastIndex < meetMgmtPro200Lane.RelayExchanges.Length)
              meetMgmtPro200Lane.RelayExchanges[lastIndex] = (short)split.RelayTime.Value.TotalMilliseconds;
            else if (lastIndex < meetMgmtPro200Lane.RelayExchanges.Length)
              meetMgmtPro200Lane.RelayExchanges[lastIndex] = 32767;

            lastIndex++;
          }
        }

        sessionList.Add(meetMgmtPro200Lane.GetSemiColonString());
      }

      File.WriteAllLines(Path.Combine(exportPath, fileName), sessionList);
    }
    catch (Exception ex)
    {
      logger.LogError(ex, "Export Race Failed");
    }
  }
}
