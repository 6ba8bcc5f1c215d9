// Stand-in for Exceptionless.Models (Exceptionless, not served): the event that a client builds and submits,
// its error and environment data, and the extension methods that read and add to it.
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Exceptionless.Models;
using Exceptionless.Models.Data;

namespace Exceptionless.Models
{
    public class DataDictionary : Dictionary<string, object>
    {
        public DataDictionary() : base(StringComparer.OrdinalIgnoreCase) { }
    }

    public class Event
    {
        public const string KnownTypeError = "error";
        public const string KnownTypeLog = "log";
        public const string KnownTypeSessionStart = "session";

        public string Type { get; set; }
        public string Source { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// The date is set when the event object is made; the library's event has no date until the
        /// client stamps one on submission.
        /// </summary>
        public DateTimeOffset Date { get; set; } = DateTimeOffset.Now;
        /// <summary>
        /// A plain HashSet is case-sensitive, so "Wpf" and "wpf" count as two tags; the library's
        /// tag set ignores case.
        /// </summary>
        public ISet<string> Tags { get; set; } = new HashSet<string>();
        public DataDictionary Data { get; set; } = new();
        public string ReferenceId { get; set; }
        public int? Count { get; set; }
        public decimal? Value { get; set; }
    }

    public class UserDescription
    {
        public UserDescription() { }

        public UserDescription(string emailAddress, string description)
        {
            EmailAddress = emailAddress;
            Description = description;
        }

        public string EmailAddress { get; set; }
        public string Description { get; set; }
    }

    public class UserInfo
    {
        public UserInfo() { }

        public UserInfo(string identity, string name = null)
        {
            Identity = identity;
            Name = name;
        }

        public string Identity { get; set; }
        public string Name { get; set; }
    }
}

namespace Exceptionless.Models.Data
{
    public class Error
    {
        public string Message { get; set; }
        public string Type { get; set; }
        public string StackTrace { get; set; }
        public Error Inner { get; set; }

        /// <summary>
        /// The stack trace is kept as a single string; the library's error holds parsed stack
        /// frames, the target method and the loaded modules.
        /// </summary>
        public static Error FromException(Exception exception) => exception == null ? null : new Error
        {
            Message = exception.Message,
            Type = exception.GetType().FullName,
            StackTrace = exception.StackTrace,
            Inner = FromException(exception.InnerException)
        };
    }

    public class EnvironmentInfo
    {
        public int ProcessorCount { get; set; }
        public long TotalPhysicalMemory { get; set; }
        public long AvailablePhysicalMemory { get; set; }
        public string CommandLine { get; set; }
        public string ProcessName { get; set; }
        public string ProcessId { get; set; }
        public long ProcessMemorySize { get; set; }
        public string ThreadName { get; set; }
        public string ThreadId { get; set; }
        public string Architecture { get; set; }
        public string OSName { get; set; }
        public string OSVersion { get; set; }
        public string MachineName { get; set; }
        public string RuntimeVersion { get; set; }
        public DataDictionary Data { get; set; } = new();
    }
}

namespace Exceptionless
{
    public static class EventExtensions
    {
        public const string ErrorKey = "@error";
        public const string UserKey = "@user";
        public const string UserDescriptionKey = "@user_description";

        public static bool IsError(this Event ev) => ev.Type == Event.KnownTypeError;

        public static bool IsLog(this Event ev) => ev.Type == Event.KnownTypeLog;

        public static bool IsSessionStart(this Event ev) => ev.Type == Event.KnownTypeSessionStart;

        public static Error GetError(this Event ev) => ev.Data.TryGetValue(ErrorKey, out var error) ? error as Error : null;

        public static void SetUserIdentity(this Event ev, string identity, string name = null) =>
            ev.Data[UserKey] = new UserInfo(identity, name);

        public static void SetUserDescription(this Event ev, string emailAddress, string description) =>
            ev.Data[UserDescriptionKey] = new UserDescription(emailAddress, description);

        /// <summary>Adds the object, as JSON without the excluded properties, under its name (default: its type's name).</summary>
        public static void AddObject(this Event ev, object data, string name = null, int? maxDepth = null, ICollection<string> excludedPropertyNames = null, bool ignoreSerializationErrors = false)
        {
            if (data == null) return;
            name ??= data.GetType().Name;
            var excluded = new HashSet<string>(excludedPropertyNames ?? Array.Empty<string>(), StringComparer.OrdinalIgnoreCase);
            var options = new JsonSerializerOptions
            {
                MaxDepth = maxDepth is > 0 ? maxDepth.Value + 1 : 64,
                ReferenceHandler = ReferenceHandler.IgnoreCycles,
                TypeInfoResolver = new DefaultJsonTypeInfoResolver
                {
                    Modifiers =
                    {
                        info =>
                        {
                            foreach (var property in info.Properties.Where(p => excluded.Contains(p.Name)).ToList())
                                info.Properties.Remove(property);
                        }
                    }
                }
            };
            try
            {
                ev.Data[name] = JsonSerializer.Serialize(data, data.GetType(), options);
            }
            catch (Exception) when (ignoreSerializationErrors)
            {
            }
        }
    }
}
