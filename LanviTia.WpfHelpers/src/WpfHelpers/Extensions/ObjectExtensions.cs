namespace LanviTia.WpfHelpers.Extensions
{
    using Newtonsoft.Json;

    public static class ObjectExtensions
    {
        private static readonly JsonSerializerSettings CloneSettings = new JsonSerializerSettings
        {
            // Lists filled by constructors are replaced, not appended to, and back references
            // (a child pointing at its parent) are left out of the copy.
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        /// <summary>
        /// A copy sharing no objects with the source, made by a JSON round trip: what JSON does
        /// not serialize (ignored members, members without a public setter) keeps its default in
        /// the copy. Null gives null.
        /// </summary>
        public static T DeepClone<T>(this T source)
        {
            if (source == null)
            {
                return default;
            }

            var json = JsonConvert.SerializeObject(source, source.GetType(), CloneSettings);
            return (T)JsonConvert.DeserializeObject(json, source.GetType(), CloneSettings);
        }
    }
}
