/*
 * Contract resolver that keeps every property of the default contract except
 * SplitTime.PreviousSplit, which is never written out.
 */
using LanviTia.Gen7.Swimming.Common.DatabaseModels;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace LanviTia.Gen7.Swimming.Common.Extensions
{
    public sealed class SignalRContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // Matching both the declaring type and the member name limits this to that one
            // property. ShouldSerialize only affects writing.
            if (member.DeclaringType == typeof(SplitTime) && member.Name == nameof(SplitTime.PreviousSplit))
                property.ShouldSerialize = _ => false;
            return property;
        }
    }
}
