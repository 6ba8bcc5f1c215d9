/*
 * Reads a semantic version from either a JSON string or an object with majorVersion, minorVersion
 * and patchVersion fields, and writes it back as its string form.
 */
using System;

using LanviTia.Gen7.Swimming.Common.SemVer;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes
{
    public class SemanticVersionConverter : JsonConverter<SemanticVersion>
    {
        public override SemanticVersion ReadJson(JsonReader reader, Type objectType, SemanticVersion existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // A scalar token goes straight to the string constructor. At a start-object token
            // reader.Value is null, so the object form below is tried.
            if (reader.Value != null)
                return new SemanticVersion((string)reader.Value);
            
            try
            {
                var item = JObject.Load(reader);
                var major = item["majorVersion"].ToObject<int>();
                var minor = item["minorVersion"].ToObject<int>();
                var patch = item["patchVersion"].ToObject<int>();

                return new SemanticVersion(major, minor, patch);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public override void WriteJson(JsonWriter writer, SemanticVersion value, JsonSerializer serializer) => writer.WriteValue(value.ToString());
    }
}
