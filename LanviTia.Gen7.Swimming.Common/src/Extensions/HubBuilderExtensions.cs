/*
 * Configures Newtonsoft.Json settings in two ways. The hub variant writes .NET type names on
 * objects, checks incoming type names against an allow-list binder, and hides
 * SplitTime.PreviousSplit through SignalRContractResolver. The controller variant turns type names
 * off and adds the semantic version converter instead. Both methods change the settings object
 * passed in and return it, so calls can be chained.
 */
using LanviTia.ReportingData;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;

using System;
using System.Linq;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace LanviTia.Gen7.Swimming.Common.Extensions
{
    public static class HubBuilderExtensions
    {
        /// <summary>
        /// Extra converters that both methods add first; the array is empty, so those loops add
        /// nothing.
        /// </summary>
        private static JsonConverter[] NewtonsoftConverters = new JsonConverter[] {
        };

        private sealed class Gen7SerializationBinder : DefaultSerializationBinder
        {
            /// <summary>
            /// Resolves the name with the default binder, then throws JsonSerializationException
            /// unless IsAllowed accepts the result, so a payload that names any other type stops
            /// deserialization.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                    throw new JsonSerializationException($"Type '{typeName}' is not permitted.");
                return type;
            }

            /// <summary>
            /// Accepts primitives, enums, string, decimal, Guid, DateTime, DateTimeOffset and
            /// TimeSpan, and judges arrays by their element type. Any other type passes only if its
            /// namespace starts with LanviTia, or it is a generic from System.Collections.Generic
            /// or Nullable&lt;T&gt;, and every generic argument passes as well. A null type is
            /// rejected. For example, List&lt;Athlete&gt; passes, but Dictionary&lt;string,
            /// object&gt; fails because object fails.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type == null) return false;
                if (type.IsArray) return IsAllowed(type.GetElementType());
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan))
                    return true;
                var ns = type.Namespace ?? string.Empty;
                var nsAllowed = ns.StartsWith("LanviTia", StringComparison.Ordinal)
                    || (type.IsGenericType && (ns == "System.Collections.Generic" || type.GetGenericTypeDefinition() == typeof(Nullable<>)));
                if (!nsAllowed) return false;
                return !type.IsGenericType || type.GetGenericArguments().All(IsAllowed);
            }
        }


        public static JsonSerializerSettings AddGen7JsonSerializerOptions(this JsonSerializerSettings options)
        {
            foreach (var converter in NewtonsoftConverters)
                options.Converters.Add(converter);

            options.Converters.Add(new StringEnumConverter());
            options.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            // Objects are written with a type name and read back by it, which is why the binder on
            // the next line is attached.
            options.TypeNameHandling = TypeNameHandling.Objects;
            options.SerializationBinder = new Gen7SerializationBinder();
            options.ContractResolver = new SignalRContractResolver();

            return options;
        }
        
        public static JsonSerializerSettings AddGen7JsonSerializerOptionsForControllers(this JsonSerializerSettings options)
        {
            foreach (var converter in NewtonsoftConverters)
                options.Converters.Add(converter);

            options.Converters.Add(new StringEnumConverter());
            options.Converters.Add(new SemanticVersionConverter());
            options.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            // No type names are read or written here, so no binder or custom contract resolver is
            // set.
            options.TypeNameHandling = TypeNameHandling.None; 

            return options;
        }
    }
}
