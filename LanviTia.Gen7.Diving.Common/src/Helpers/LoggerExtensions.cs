/*
 * Writes plain progress lines for a diving meet (round ends, the next dive, judges' awards and
 * totals) through the logger under event id 900, with RawLog as the shared path. RawNewLog
 * repoints the NLog target named "raw" to a file per meet and event, so calling RunEvent before an
 * event's dives sends later output to that event's file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using LanviTia.Gen7.Diving.Common.Models;
using Microsoft.Extensions.Logging;
using NLog.Targets;
using NLog.Targets.Wrappers;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    public static class LoggerExtensions
    {
        public static void EndOfRound(this ILogger logger, int round)
        {
            RawLog(logger, $"End of Round {round}");
        }


        public static void NextDive(this ILogger logger, Dive dive)
        {
            // Null-conditionals print blanks when the dive or diver is missing, and the diver
            // order falls back to 0; the padding keeps the columns aligned.
            RawLog(logger, $"R: {dive?.Order,-2} #{(dive?.Diver?.Order).GetValueOrDefault(),-3} " +
                           $"{dive?.Diver?.NameWithTeam.ExactPad(40)} {dive?.DiveNumber.ExactPadLeft(5)} DD: {dive?.DegreeOfDifficulty:0.0}");
        }


        public static void RawLog(this ILogger logger, string message, params object[] args)
        {
            // Raw log entry. no prefix
            logger.LogInformation(900, message, args);
        }

        public static void RawNewLog(this ILogger logger, int meetId, int eventNumber, int eventId)
        {
            FileTarget rawFileTarget = (NLog.LogManager.Configuration.FindTargetByName<AsyncTargetWrapper>("raw")
                .WrappedTarget as FileTarget);
            if (rawFileTarget != null)
            {
                var meetFolder = Path.Combine(ApplicationConstants.LogDirectory, $"Meet_{meetId}");
                // For meet 12, event number 3 and id 45, this gives
                // LogDirectory/Meet_12/Raw_Event_3_45.log.
                rawFileTarget.FileName = Path.Combine(meetFolder, $"Raw_Event_{eventNumber}_{eventId}.log");
            }
        }

        public static void RunEvent(this ILogger logger, DivingEvent divingEvent)
        {
            // A missing event number becomes 0, giving a name like Raw_Event_0_45.log.
            RawNewLog(logger, divingEvent.DivingMeetId, divingEvent.EventNumber.GetValueOrDefault(), divingEvent.Id);
        }

        public static void ScoresIn(this ILogger logger, Dive dive, Diver diver, string tag = "", bool calculated = false)
        {
            StringBuilder execution = new StringBuilder();
            // Awards from judges numbered above the pattern's judge count are skipped.
            foreach (var awardRecord in dive.FilteredAwards.Where(a => a.JudgeNumber <= dive.Diver.DivingEvent.JudgePattern.NumberOfJudges))
            {
                string sScore;

                if (awardRecord.TakeAverage)
                {
                    // The star plus a width of 3 keeps averaged awards as wide as the 4-character
                    // plain ones.
                    sScore = $"*{awardRecord.Award,-3:0.0}";
                }
                else if (awardRecord.Award != null)
                {
                    sScore = $"{awardRecord.Award,-4:0.0}";
                }
                else
                {
                    // A missing award prints as a 4-character placeholder so later columns stay
                    // aligned.
                    sScore = "___ ";
                }

                if (awardRecord.JudgeType == Enums.JudgeType.Execution)
                {
                    execution.Append("Ex" + sScore + " ");
                }
                else if (awardRecord.JudgeType == Enums.JudgeType.Synchronization)
                {
                    execution.Append("Sy" + sScore + " ");
                }
                else
                {
                    execution.Append(sScore + " ");
                }
            }

            { 
            if (!String.IsNullOrWhiteSpace(tag))
            {
                logger.RawLog("\t" + tag);
            }

            // A calculated call with no tag prints only the award and total, not the per-judge
            // line.
            if (!calculated || !String.IsNullOrWhiteSpace(tag))
            {
                logger.RawLog($"\t{execution}");
            }

            if (calculated)
            {
                    logger.RawLog($"\t\tAward: {dive.Score,6:0.00}\t\tTotal: {diver.TotalScore,7:0.00}");
                }
            }


        }
    }
}
