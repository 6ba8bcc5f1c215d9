/*
 * Converts Microsoft logging levels and Prism categories to the level types the logger needs. It
 * also picks, once, a log folder under the program data directory depending on whether the entry
 * assembly's name contains "Server".
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Extensions.Logging;
using LanviTia.Gen7.Diving.Common.Helpers;
using Category = Prism.Logging.Category;
using NLog.Targets;
using MoreLinq;
using NLog.Targets.Wrappers;
namespace LanviTia.Gen7.Diving.Logging
{
	public static class LoggingHelpers
	{
		private static string _logDirectory;

		/// <summary>
		/// Maps each level one to one; Critical becomes Fatal and None becomes Off, and any other
		/// value throws ArgumentOutOfRangeException.
		/// </summary>
		public static NLog.LogLevel ToNLogLevel(this LogLevel level)
		{
			switch (level)
			{
				case LogLevel.Trace:
					return NLog.LogLevel.Trace;
				case LogLevel.Debug:
					return NLog.LogLevel.Debug;
				case LogLevel.Information:
					return NLog.LogLevel.Info;
				case LogLevel.Warning:
					return NLog.LogLevel.Warn;
				case LogLevel.Error:
					return NLog.LogLevel.Error;
				case LogLevel.Critical:
					return NLog.LogLevel.Fatal;
				case LogLevel.None:
					return NLog.LogLevel.Off;
				default:
					throw new ArgumentOutOfRangeException(nameof(level), level, null);
			}
		}

		/// <summary>
		/// Handles only the four Prism categories: Exception maps to Error, and anything else
		/// throws.
		/// </summary>
		public static LogLevel ToMsLogLevel(this Category category)
		{
			switch (category)
			{
				case Category.Debug:
					return LogLevel.Debug;
				case Category.Exception:
					return LogLevel.Error;
				case Category.Info:
					return LogLevel.Information;
				case Category.Warn:
					return LogLevel.Warning;
				default:
					throw new ArgumentOutOfRangeException(nameof(category), category, null);
			}
		}
		public static string LogDirectory
		{
			get
			{
				// The folder is resolved on the first access and cached for later calls.
				if (_logDirectory == null)
				{
					// This is a substring test on the assembly's full name, so any entry assembly
					// whose full name contains "Server" logs to ServerLogs, and all others log to
					// ClientLogs.
					var isServer = Assembly.GetEntryAssembly().FullName.Contains("Server");
					if (isServer)
						_logDirectory = Path.Combine(Constants.ProgramDataDirectory, "ServerLogs");
					else
						_logDirectory = Path.Combine(Constants.ProgramDataDirectory, "ClientLogs");

					// Shares the resolved folder through Constants; this happens only on the first
					// access.
					Constants.LogDirectory = _logDirectory;
				}

				return _logDirectory;

			}
		}
	}
}
