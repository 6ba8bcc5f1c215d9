using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanviTia.Gen7.Swimming.Common.BaseClasses;

namespace LanviTia.Gen7.Swimming.Common.Extensions
{
    /// <summary>
    /// Copies of database entities made without the database: a shallow copy that leaves the source
    /// untouched along the navigation paths named, and a copy of the plain values of one entity onto
    /// another.
    /// </summary>
    public static class ExtensionMethods
    {
        private static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A shallow copy of the entity (same values, references shared) in which every navigation
        /// along the include paths ("Lanes", "Lanes.SplitTimes") is copied as well: a collection
        /// becomes a new collection of the same type holding copies of its items. Changing what
        /// lies on those paths in the copy leaves the source as it was. A copy starts with no
        /// PropertyChanged handlers.
        /// </summary>
        public static T ShallowCopyEntity<T>(T entity, params string[] includes) where T : class
        {
            if (entity == null)
            {
                return null;
            }

            var copies = new HashSet<object>(ReferenceEqualityComparer.Instance);
            var copy = (T)CloneObject(entity, copies);
            foreach (var include in includes ?? Array.Empty<string>())
            {
                CopyPath(copy, include.Split('.'), 0, copies);
            }

            return copy;
        }

        /// <summary>
        /// Sets on target every public read/write value property (value types and strings) of
        /// source whose value differs, except the properties named in excludedProperties.
        /// Navigation properties and collections are left as they are.
        /// </summary>
        public static void CopyNewValues<T>(this T source, T target, IEnumerable<string> excludedProperties = null) where T : class
        {
            var excluded = new HashSet<string>(excludedProperties ?? Enumerable.Empty<string>(), StringComparer.Ordinal);
            foreach (var property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (excluded.Contains(property.Name) || !property.CanRead || property.GetSetMethod() == null ||
                    property.GetIndexParameters().Length > 0 ||
                    !(property.PropertyType.IsValueType || property.PropertyType == typeof(string)))
                {
                    continue;
                }

                var newValue = property.GetValue(source);
                if (!Equals(newValue, property.GetValue(target)))
                {
                    property.SetValue(target, newValue);
                }
            }
        }

        private static void CopyPath(object owner, string[] path, int index, HashSet<object> copies)
        {
            var property = owner.GetType().GetProperty(path[index], BindingFlags.Public | BindingFlags.Instance);
            var value = property?.GetValue(owner);
            if (value == null || value is string)
            {
                return;
            }

            if (!copies.Contains(value))
            {
                // What cannot be replaced on the copy is not walked into, so the source is never
                // changed through it.
                if (property.GetSetMethod() == null)
                {
                    return;
                }

                value = value is IList list && value is not Array ? CloneList(list, copies) : CloneObject(value, copies);
                property.SetValue(owner, value);
            }

            if (index + 1 >= path.Length)
            {
                return;
            }

            if (value is IEnumerable items)
            {
                foreach (var item in items)
                {
                    if (item != null && copies.Contains(item))
                    {
                        CopyPath(item, path, index + 1, copies);
                    }
                }
            }
            else
            {
                CopyPath(value, path, index + 1, copies);
            }
        }

        private static IList CloneList(IList list, HashSet<object> copies)
        {
            var newList = (IList)Activator.CreateInstance(list.GetType());
            foreach (var item in list)
            {
                newList.Add(item == null || item is string || item.GetType().IsValueType ? item : CloneObject(item, copies));
            }

            copies.Add(newList);
            return newList;
        }

        private static object CloneObject(object source, HashSet<object> copies)
        {
            var copy = MemberwiseCloneMethod.Invoke(source, null);
            if (copy is ModelBase)
            {
                typeof(ModelBase).GetField(nameof(ModelBase.PropertyChanged), BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(copy, null);
            }

            copies.Add(copy);
            return copy;
        }
    }
}
