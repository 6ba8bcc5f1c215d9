using System.Reflection;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    public static class ModelExtensions
    {
        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A shallow copy of an entity: the same field values, with references shared. Change
        /// handlers are not copied along (the copy starts with none).
        /// </summary>
        public static T ShallowCopyEntity<T>(this T entity) where T : class
        {
            if (entity == null)
            {
                return null;
            }

            var copy = (T)MemberwiseCloneMethod.Invoke(entity, null);
            var handlers = typeof(BaseClasses.ModelBase).GetField(nameof(BaseClasses.ModelBase.PropertyChanged), BindingFlags.Instance | BindingFlags.NonPublic);
            if (copy is BaseClasses.ModelBase)
            {
                handlers?.SetValue(copy, null);
            }
            return copy;
        }
    }
}
