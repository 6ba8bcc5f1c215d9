using LanviTia.ReportingData;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace LanviTia.Gen7.Swimming.Common.Extensions
{
    public static class HubBuilderExtensions
    {
        private static JsonConverter[] NewtonsoftConverters = new JsonConverter[] {
        };


        public static JsonSerializerSettings AddGen7JsonSerializerOptions(this JsonSerializerSettings options)
        {
            foreach (var converter in NewtonsoftConverters)
                options.Converters.Add(converter);

            options.Converters.Add(new StringEnumConverter());
            options.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
            options.TypeNameHandling = TypeNameHandling.Objects;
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
            options.TypeNameHandling = TypeNameHandling.None; 

            return options;
        }
    }
}
