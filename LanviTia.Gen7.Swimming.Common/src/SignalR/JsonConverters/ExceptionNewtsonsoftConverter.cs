using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanviTia.Gen7.Swimming.Common.SignalR.JsonConverters;

/// <summary>
/// Writes an exception as a plain JSON object (ClassName, Message, Source, HResult, StackTrace and
/// InnerException, nested the same way) and reads such an object back into the exception type asked
/// for. The server sends hub exceptions in this form; the client reads them into its own exception
/// type, whose public settable properties of the same names (ClassName, for example) are filled too.
/// </summary>
public class ExceptionNewtsonsoftConverter : JsonConverter
{
    private const string ClassNameKey = "ClassName";
    private const string MessageKey = "Message";
    private const string SourceKey = "Source";
    private const string HResultKey = "HResult";
    private const string StackTraceKey = "StackTrace";
    private const string InnerExceptionKey = "InnerException";

    public override bool CanConvert(Type objectType)
    {
        return typeof(Exception).IsAssignableFrom(objectType);
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value is not Exception exception)
        {
            writer.WriteNull();
            return;
        }

        writer.WriteStartObject();
        writer.WritePropertyName(ClassNameKey);
        writer.WriteValue(exception.GetType().FullName);
        writer.WritePropertyName(MessageKey);
        writer.WriteValue(exception.Message);
        writer.WritePropertyName(SourceKey);
        writer.WriteValue(exception.Source);
        writer.WritePropertyName(HResultKey);
        writer.WriteValue(exception.HResult);
        writer.WritePropertyName(StackTraceKey);
        writer.WriteValue(exception.StackTrace);
        writer.WritePropertyName(InnerExceptionKey);
        if (exception.InnerException == null)
        {
            writer.WriteNull();
        }
        else
        {
            WriteJson(writer, exception.InnerException, serializer);
        }

        writer.WriteEndObject();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
        {
            return null;
        }

        var json = JObject.Load(reader);
        return ReadException(json, objectType);
    }

    private static Exception ReadException(JObject json, Type exceptionType)
    {
        var message = json.Value<string>(MessageKey);
        var inner = json[InnerExceptionKey] is JObject innerJson ? ReadException(innerJson, typeof(Exception)) : null;

        var exception = CreateException(exceptionType, message, inner);
        exception.Source = json.Value<string>(SourceKey);
        if (json[HResultKey] is JValue { Type: JTokenType.Integer } hResult)
        {
            exception.HResult = hResult.Value<int>();
        }

        var stackTrace = json.Value<string>(StackTraceKey);
        if (!string.IsNullOrEmpty(stackTrace))
        {
            ExceptionDispatchInfo.SetRemoteStackTrace(exception, stackTrace);
        }

        // Public settable properties of the target type that match a key (a client exception's
        // ClassName, for example) are filled from the object.
        foreach (var property in exceptionType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                     .Where(p => p.CanWrite && p.DeclaringType != typeof(Exception) && p.GetSetMethod() != null))
        {
            if (json.TryGetValue(property.Name, out var token) && token.Type != JTokenType.Null && token is JValue)
            {
                property.SetValue(exception, token.ToObject(property.PropertyType));
            }
        }

        return exception;
    }

    /// <summary>
    /// Uses the (message, inner) constructor, else (message), else the parameterless one.
    /// </summary>
    private static Exception CreateException(Type exceptionType, string message, Exception inner)
    {
        if (exceptionType.GetConstructor(new[] { typeof(string), typeof(Exception) }) is { } withInner)
        {
            return (Exception)withInner.Invoke(new object[] { message, inner });
        }

        if (exceptionType.GetConstructor(new[] { typeof(string) }) is { } withMessage)
        {
            return (Exception)withMessage.Invoke(new object[] { message });
        }

        return (Exception)Activator.CreateInstance(exceptionType);
    }
}
