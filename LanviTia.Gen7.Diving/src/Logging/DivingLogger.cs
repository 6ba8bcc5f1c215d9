/*
 * Configures NLog for the whole process when constructed. It sets up three asynchronous targets: a
 * daily log file and debugger output fed by the logger "main", and a raw per-event file fed by the
 * logger "raw". The Log overloads write to "main", NextDive and ScoresIn write fixed-column lines
 * to "raw", and RunEvent moves the raw file to the folder for the current meet and event. The
 * level properties rewrite the rules at runtime. The rules and levels are static, so building
 * another instance replaces the global configuration and the rules that the properties adjust.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Prism.Logging;
using Microsoft.Extensions.Logging;
using MoreLinq;
using NLog;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;
using Category = Prism.Logging.Category;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using NLog.Config;
using LanviTia.Gen7.Diving.Common.Helpers;
using ISLogLevel = NLog.LogLevel;

namespace LanviTia.Gen7.Diving.Logging
{
	using Diver = Common.Models.Diver;
	using Dive = Common.Models.Dive;

	using IMyLoggerFacade = Common.Interfaces.IMyLoggerFacade;
	using IChatterLogFacade = Common.Interfaces.IChatterLogFacade;
	using DivingEvent = Common.Models.DivingEvent;

	public class DivingLogger : ILoggerFacade, IMyLoggerFacade, IChatterLogFacade
	{
		private static string _prefix;
		/// <summary>
		/// Kept static so the level setters can change these rules after construction; the most
		/// recently constructed instance owns them.
		/// </summary>
		private static LoggingRule FileRule;
		private static LoggingRule DebuggerRule;
		/// <summary>
		/// The defaults match the minimum levels the constructor gives the debugger rule (Debug)
		/// and the file rule (Info).
		/// </summary>
		private static LogLevel _consoleLogLevel = LogLevel.Debug;
		private static LogLevel _fileLogLevel = LogLevel.Information;

		public void Log(string message, LogLevel logLevel)
		{
			LogManager.GetLogger("main").Log(logLevel.ToNLogLevel(), message);
		}

		public void Log(string message)
		{
			LogManager.GetLogger("main").Log(ISLogLevel.Info, message);
		}

		public DivingLogger()
		{
			var config = new LoggingConfiguration();

			var fileTarget = new FileTarget();
			var asyncFileTarget = new AsyncTargetWrapper(fileTarget);
			config.AddTarget("file", asyncFileTarget);

			var debuggerTarget = new DebuggerTarget();
			var asyncDebuggerTarget = new AsyncTargetWrapper(debuggerTarget);
			config.AddTarget("debugger", asyncDebuggerTarget);

			var rawFileTarget = new FileTarget();
			// Setting the batch sleep time to zero removes the wrapper's pause between batches, so
			// raw lines are written with less delay.
			var asyncRawFileTarget = new AsyncTargetWrapper(rawFileTarget) { TimeToSleepBetweenBatches = 0 };
			config.AddTarget("rawFile", asyncRawFileTarget);

			debuggerTarget.Layout = "${date:format=yyyyMMdd_HHmmss.fff} ${message}";

			// The date layout in the file name starts a new log file each calendar day.
			fileTarget.FileName = LoggingHelpers.LogDirectory + "/log_${date:format=yyyyMMdd}.txt";
			fileTarget.Layout = "${date:format=yyyyMMdd_HHmmss.fff} ${message}";
			// NLog writes the header when the file is opened and the footer when it is closed,
			// which separates runs inside the same day's file.
			fileTarget.Header = "\r\n=============================================================================\r\n";
			fileTarget.Footer = "\r\n=============================================================================\r\n";

			// Raw lines go to Meet_0/Raw_Event_0_0.log until RawNewLog retargets the file.
			var meetDirectory = Path.Combine(LoggingHelpers.LogDirectory, "Meet_0");
			rawFileTarget.FileName = Path.Combine(meetDirectory, "Raw_Event_0_0.log");
			rawFileTarget.Layout = "${date:format=yyyyMMdd_HHmmss.fff}\t${message}";

			// Each rule matches one logger name exactly and passes every level from its minimum up
			// to Fatal.
			FileRule = new LoggingRule("main", ISLogLevel.Info, asyncFileTarget);
			config.LoggingRules.Add(FileRule);

			DebuggerRule = new LoggingRule("main", ISLogLevel.Debug, asyncDebuggerTarget);
			config.LoggingRules.Add(DebuggerRule);

			var rawRule = new LoggingRule("raw", ISLogLevel.Trace, asyncRawFileTarget);
			config.LoggingRules.Add(rawRule);

			LogManager.Configuration = config;
		}

		public void RawNewLog(int meetId, int eventNumber, int eventId)
		{
			// Changes the file name of the wrapped FileTarget in place. For example, meet 3, event
			// number 2 and event id 17 give Meet_3/Raw_Event_2_17.log under the log directory.
			var rawTarget = LogManager.Configuration.FindTargetByName<AsyncTargetWrapper>("rawFile").WrappedTarget as FileTarget;
			if (rawTarget != null)
			{
				var meetDirectory = Path.Combine(LoggingHelpers.LogDirectory, $"Meet_{meetId}");
				rawTarget.FileName = Path.Combine(meetDirectory, $"Raw_Event_{eventNumber}_{eventId}.log");
			}
		}

		public LogLevel ConsoleLogLevel
		{
			get => _consoleLogLevel;
			set
			{
				_consoleLogLevel = value;
				// This message is filtered by the old levels, because the rule changes only after
				// it.
				Log($"Changing Console Log Level to: {_consoleLogLevel}");
				// Clears every level and then enables the range from the chosen level to Fatal.
				// For example, Warning enables Warn, Error and Fatal.
				ISLogLevel.AllLoggingLevels.ForEach(logLevel => DebuggerRule.DisableLoggingForLevel(logLevel));
				DebuggerRule.EnableLoggingForLevels(_consoleLogLevel.ToNLogLevel(), ISLogLevel.Fatal);
				// Loggers that already exist keep their old filters until they are reconfigured.
				LogManager.ReconfigExistingLoggers();
			}
		}

		public LogLevel FileLogLevel
		{
			get => _fileLogLevel;
			set
			{
				_fileLogLevel = value;
				Log($"Changing File Log Level to: {_fileLogLevel}");
				ISLogLevel.AllLoggingLevels.ForEach(logLevel => FileRule.DisableLoggingForLevel(logLevel));
				FileRule.EnableLoggingForLevels(_fileLogLevel.ToNLogLevel(), ISLogLevel.Fatal);
				LogManager.ReconfigExistingLoggers();
			}
		}

		/// <summary>
		/// True when either the debugger sink or the file sink is set to Trace.
		/// </summary>
		public bool IsAtTraceLevel => ConsoleLogLevel == LogLevel.Trace || FileLogLevel == LogLevel.Trace;

		public void LogWithMemberName(string format = "{0}", [CallerMemberName] string member = "", LogLevel logLevel = LogLevel.Information)
		{
			// The format's {0} is replaced with the caller's member name. For example, "{0}
			// started" called from Load logs "Load started".
			Log(string.Format(format, member), logLevel);
		}

		void ILoggerFacade.Log(string message, Category category, Priority priority)
		{
			// The Prism priority is ignored; only the category decides the level.
			Log(message, category.ToMsLogLevel());
		}

		private void RawLog(string message)
		{
			LogManager.GetLogger("raw").Log(ISLogLevel.Trace, message);
		}

		public void RunEvent(DivingEvent divingEvent)
		{
			// An event with no number is logged as event 0.
			RawNewLog(divingEvent.DivingMeetId, divingEvent.EventNumber.GetValueOrDefault(), divingEvent.Id);
		}

		public void NextDive(Dive dive)
		{
			// Fixed-width columns keep successive dive lines aligned in the raw file.
			RawLog($"R: {dive.Order,-2} #{dive.Diver.Order.GetValueOrDefault(),-3} {dive.Diver.NameWithTeam.ExactPad(40)} {dive.DiveNumber.ExactPadLeft(5)} DD: {dive.DegreeOfDifficulty:0.0}");
		}

		public void ScoresIn(Dive dive, Diver diver, string tag, bool calculated)
		{
			var builder = new System.Text.StringBuilder();
			// Only awards from judges numbered up to the pattern's judge count are printed.
			foreach (var award in dive.FilteredAwards.Where(a => a.JudgeNumber <= dive.Diver.DivingEvent.JudgePattern.NumberOfJudges))
			{
				string score;
				// Every score cell is four characters wide. For example, 7.5 prints as "7.5 ", an
				// averaged 7.5 prints as "*7.5", and a missing award prints as "___ ".
				if (award.TakeAverage)
					score = $"*{award.Award,-3:0.0}";
				else if (award.Award != null)
					score = $"{award.Award,-4:0.0}";
				else
					score = "___ ";

				if (award.JudgeType == Common.Enums.JudgeType.Execution)
					builder.Append("Ex" + score + " ");
				else if (award.JudgeType == Common.Enums.JudgeType.Synchronized)
					builder.Append("Sy" + score + " ");
				else
					builder.Append(score + " ");
			}

			if (!string.IsNullOrWhiteSpace(tag))
				RawLog("\t" + tag);

			// A calculated call without a tag logs only the award and total line; a tagged or
			// uncalculated call also logs the score row.
			if (!calculated || !string.IsNullOrWhiteSpace(tag))
				RawLog($"\t{builder}");

			if (calculated)
				RawLog($"\t\tAward: {dive.Score,6:0.00}\t\tTotal: {diver.TotalScore,7:0.00}");
		}
	}
}
