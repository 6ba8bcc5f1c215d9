/*
 * Wraps every hub method call. It logs the call at trace level and runs it. On any exception it
 * logs the error and rethrows it as a HubException whose message carries the exception serialized
 * as JSON, so the client gets the details instead of a generic error.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

using LanviTia.Gen7.Swimming.Common.SignalR.JsonConverters;

namespace LanviTia.Gen7.Swimming.NetworkModule
{
    public class HubExceptionHandlingFilter : IHubFilter
    {
        readonly ILogger<HubExceptionHandlingFilter> _logger;

        public HubExceptionHandlingFilter(ILogger<HubExceptionHandlingFilter> logger)
        {
            _logger = logger;
        }

        public async ValueTask<object?> InvokeMethodAsync(
            HubInvocationContext invocationContext, Func<HubInvocationContext, ValueTask<object?>> next)
        {
            _logger.LogTrace($"Hub C->S: {invocationContext.Hub.GetType().Name}:{invocationContext.HubMethodName}");

            try
            {
                return await next(invocationContext);
            }
            catch (Exception ex)
            {
                _logger.LogError($"Exception calling {invocationContext.Hub.GetType().Name}:{invocationContext.HubMethodName}: {ex}");

                // Auto type handling writes type names wherever the runtime type differs from the
                // declared one, so the receiver can rebuild the concrete exception type.
                JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings()
                {
                    TypeNameHandling = TypeNameHandling.Auto
                };
                jsonSerializerSettings.Converters.Add(new ExceptionNewtsonsoftConverter());
                var message = JsonConvert.SerializeObject(ex, jsonSerializerSettings);
                // By default SignalR passes only HubException messages to clients, which is why
                // the JSON goes into the message.
                throw new HubException(message);
            }
        }
    }
}
