/*
 * Supplies a Microsoft.Extensions.Logging provider whose loggers report every level as enabled but
 * write nothing and return no scope.
 */
using System;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Diving.Entities
{
	public class DivingLoggingProvider : ILoggerProvider
	{
		public void Dispose()
		{
		}

		public ILogger CreateLogger(string categoryName)
		{
			// Each call returns a new, stateless logger, so the category name has no effect on the
			// output.
			return new MyLogger();
		}
	}

	public class MyLogger : ILogger
	{
		public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
		{
		}

		public bool IsEnabled(LogLevel logLevel)
		{
			return true;
		}

		public IDisposable BeginScope<TState>(TState state)
		{
			return null;
		}
	}
}
