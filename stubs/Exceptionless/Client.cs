// Stand-in for the Exceptionless client and Exceptionless.Wpf (not served): events are built, shown to the
// SubmittingEvent handlers (which may cancel them) and queued in memory; processing the queue drops them.
// Nothing is sent or stored anywhere.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using Exceptionless.Logging;
using Exceptionless.Models;
using Exceptionless.Models.Data;
using Exceptionless.Plugins;

namespace Exceptionless
{
    public class ExceptionlessConfiguration
    {
        public string ApiKey { get; set; }
        /// <summary>
        /// ServerUrl starts as null here, while the library starts it at the address of the hosted
        /// Exceptionless service.
        /// </summary>
        public string ServerUrl { get; set; }
        public bool Enabled { get; set; } = true;
        public DataDictionary DefaultData { get; } = new();
        public ISet<string> DefaultTags { get; } = new HashSet<string>();
    }

    public class EventSubmittingEventArgs : EventArgs
    {
        public EventSubmittingEventArgs(ExceptionlessClient client, Event data, ContextData pluginContextData)
        {
            Client = client;
            Event = data;
            PluginContextData = pluginContextData;
        }

        public ExceptionlessClient Client { get; }
        public Event Event { get; }
        public ContextData PluginContextData { get; }
        public bool IsUnhandledError => PluginContextData.IsUnhandledError;
        public bool Cancel { get; set; }
    }

    public class ExceptionlessClient
    {
        private static readonly Lazy<ExceptionlessClient> DefaultClient = new(() => new ExceptionlessClient());
        private readonly ConcurrentQueue<Event> _queue = new();

        public ExceptionlessClient() : this(new ExceptionlessConfiguration()) { }

        public ExceptionlessClient(ExceptionlessConfiguration configuration) => Configuration = configuration;

        public static ExceptionlessClient Default => DefaultClient.Value;

        public ExceptionlessConfiguration Configuration { get; }

        public event EventHandler<EventSubmittingEventArgs> SubmittingEvent;

        public EventBuilder CreateEvent(ContextData pluginContextData = null) => new(new Event(), this, pluginContextData);

        public EventBuilder CreateLog(string source, string message, LogLevel level)
        {
            var builder = CreateEvent();
            builder.Target.Type = Event.KnownTypeLog;
            builder.Target.Source = source;
            builder.Target.Message = message;
            builder.Target.Data["@level"] = level.ToString();
            return builder;
        }

        public EventBuilder CreateException(Exception exception)
        {
            var context = new ContextData();
            context.SetException(exception);
            var builder = CreateEvent(context);
            // The error data is built from the exception as soon as the event is created; the
            // library's client keeps the exception in the context data and turns it into error
            // data when the event is submitted.
            builder.Target.Type = Event.KnownTypeError;
            builder.Target.Message = exception.Message;
            builder.Target.Data[EventExtensions.ErrorKey] = Error.FromException(exception);
            return builder;
        }

        /// <summary>Lets the SubmittingEvent handlers see (and cancel) the event, then queues it in memory.</summary>
        public void SubmitEvent(Event ev, ContextData pluginContextData = null)
        {
            // Only Enabled is checked here: there is no API key check, no plugins run, and no date
            // stamping happens. DefaultData and DefaultTags are never merged into an event, unlike
            // in the library's client.
            if (ev == null || !Configuration.Enabled) return;
            var args = new EventSubmittingEventArgs(this, ev, pluginContextData ?? new ContextData());
            SubmittingEvent?.Invoke(this, args);
            if (!args.Cancel) _queue.Enqueue(ev);
        }

        /// <summary>Empties the queue; the events go nowhere.</summary>
        public Task ProcessQueueAsync()
        {
            while (_queue.TryDequeue(out _)) { }
            return Task.CompletedTask;
        }

        public void Shutdown() => ProcessQueueAsync();
    }

    public class EventBuilder
    {
        public EventBuilder(Event ev, ExceptionlessClient client, ContextData pluginContextData = null)
        {
            Target = ev;
            Client = client;
            PluginContextData = pluginContextData ?? new ContextData();
        }

        public Event Target { get; }
        public ExceptionlessClient Client { get; }
        public ContextData PluginContextData { get; }

        public EventBuilder SetUserIdentity(string identity, string name = null)
        {
            Target.SetUserIdentity(identity, name);
            return this;
        }

        public EventBuilder SetUserDescription(string emailAddress, string description)
        {
            Target.SetUserDescription(emailAddress, description);
            return this;
        }

        public EventBuilder AddObject(object data, string name = null, int? maxDepth = null, string[] excludedPropertyNames = null, bool ignoreSerializationErrors = false)
        {
            Target.AddObject(data, name, maxDepth, excludedPropertyNames, ignoreSerializationErrors);
            return this;
        }

        public EventBuilder AddTags(params string[] tags)
        {
            foreach (var tag in tags ?? Array.Empty<string>()) Target.Tags.Add(tag);
            return this;
        }

        public void Submit() => Client.SubmitEvent(Target, PluginContextData);
    }

    public static class ExceptionlessWpfExtensions
    {
        /// <summary>
        /// Submits the application's unhandled exceptions (AppDomain, dispatcher and unobserved tasks) as error
        /// events. No dialog is shown by this stand-in.
        /// </summary>
        public static void Register(this ExceptionlessClient client, bool showDialog = true)
        {
            // Each call adds a further set of handlers and nothing removes them, so calling
            // Register twice submits each unhandled exception twice; the library's startup removes
            // its earlier handlers before adding them again.
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Submit(client, e.ExceptionObject as Exception);
            TaskScheduler.UnobservedTaskException += (s, e) => Submit(client, e.Exception);
            if (Application.Current != null)
                Application.Current.DispatcherUnhandledException += (s, e) => Submit(client, e.Exception);
        }

        private static void Submit(ExceptionlessClient client, Exception exception)
        {
            if (exception == null) return;
            var builder = client.CreateException(exception);
            builder.PluginContextData.MarkAsUnhandledError();
            builder.Submit();
        }
    }
}

namespace Exceptionless.Plugins
{
    public class ContextData : Dictionary<string, object>
    {
        private const string ExceptionKey = "@@_Exception";
        private const string UnhandledKey = "@@_IsUnhandledError";

        public void SetException(Exception ex) => this[ExceptionKey] = ex;

        public bool HasException() => ContainsKey(ExceptionKey);

        public Exception GetException() => TryGetValue(ExceptionKey, out var ex) ? ex as Exception : null;

        public void MarkAsUnhandledError() => this[UnhandledKey] = true;

        public bool IsUnhandledError => TryGetValue(UnhandledKey, out var value) && value is true;
    }
}

namespace Exceptionless.Logging
{
    public sealed class LogLevel
    {
        public static readonly LogLevel Trace = new(0, "Trace");
        public static readonly LogLevel Debug = new(1, "Debug");
        public static readonly LogLevel Info = new(2, "Info");
        public static readonly LogLevel Warn = new(3, "Warn");
        public static readonly LogLevel Error = new(4, "Error");
        public static readonly LogLevel Fatal = new(5, "Fatal");
        public static readonly LogLevel Off = new(6, "Off");

        private LogLevel(int ordinal, string name)
        {
            Ordinal = ordinal;
            Name = name;
        }

        public int Ordinal { get; }
        public string Name { get; }
        public override string ToString() => Name;
    }

    public interface IExceptionlessLog
    {
        LogLevel MinimumLogLevel { get; set; }
        void Error(string message, string source = null, Exception exception = null);
        void Info(string message, string source = null);
        void Debug(string message, string source = null);
        void Warn(string message, string source = null);
        void Trace(string message, string source = null);
        void Flush();
    }

    public class NullExceptionlessLog : IExceptionlessLog
    {
        public LogLevel MinimumLogLevel { get; set; } = LogLevel.Off;
        public void Error(string message, string source = null, Exception exception = null) { }
        public void Info(string message, string source = null) { }
        public void Debug(string message, string source = null) { }
        public void Warn(string message, string source = null) { }
        public void Trace(string message, string source = null) { }
        public void Flush() { }
    }
}

namespace Exceptionless.Services
{
    public interface IEnvironmentInfoCollector
    {
        EnvironmentInfo GetEnvironmentInfo();
    }

    /// <summary>Reads the facts of this machine and process.</summary>
    public class DefaultEnvironmentInfoCollector : IEnvironmentInfoCollector
    {
        private readonly ExceptionlessConfiguration _configuration;
        private readonly IExceptionlessLog _log;

        public DefaultEnvironmentInfoCollector(ExceptionlessConfiguration configuration, IExceptionlessLog log)
        {
            // The configuration and log are stored but never read, so the machine name and command
            // line are always reported; the library checks its configuration before including such
            // private data.
            _configuration = configuration;
            _log = log;
        }

        public EnvironmentInfo GetEnvironmentInfo()
        {
            using var process = Process.GetCurrentProcess();
            // Memory figures come from the garbage collector's view at its last collection, so
            // TotalPhysicalMemory is the memory available to this process rather than the
            // installed memory the library reports.
            var memory = GC.GetGCMemoryInfo();
            var info = new EnvironmentInfo
            {
                ProcessorCount = Environment.ProcessorCount,
                TotalPhysicalMemory = memory.TotalAvailableMemoryBytes,
                AvailablePhysicalMemory = Math.Max(0, memory.TotalAvailableMemoryBytes - memory.MemoryLoadBytes),
                CommandLine = Environment.CommandLine,
                ProcessName = process.ProcessName,
                ProcessId = process.Id.ToString(),
                ProcessMemorySize = process.PrivateMemorySize64,
                ThreadName = Thread.CurrentThread.Name,
                ThreadId = Environment.CurrentManagedThreadId.ToString(),
                Architecture = RuntimeInformation.OSArchitecture.ToString(),
                OSName = RuntimeInformation.OSDescription,
                OSVersion = Environment.OSVersion.Version.ToString(),
                MachineName = Environment.MachineName,
                RuntimeVersion = RuntimeInformation.FrameworkDescription
            };
            info.Data["FrameworkDescription"] = RuntimeInformation.FrameworkDescription;
            info.Data["ProcessArchitecture"] = RuntimeInformation.ProcessArchitecture.ToString();
            return info;
        }
    }
}
