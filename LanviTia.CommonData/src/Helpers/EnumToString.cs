/*
 * Turns enum values into display strings using attributes on the enum's fields, and falls back to
 * ToString for non-enum values and for values with no entry. The first request for an enum type
 * reflects over its members once. It then caches three tables for that type: full labels, short
 * labels and excluded values. GetString checks exclusion first and returns an empty string for an
 * excluded value; otherwise it looks in the short or full table. Labels named by ResourceKey are
 * read from the enum assembly's Properties.Resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using LanviTia.CommonData.Attributes;

namespace LanviTia.CommonData.Helpers
{
    public class EnumToString
    {
        /// <summary>
        /// Caches keyed by enum type. They are static, so every EnumToString instance shares them
        /// and each enum type is reflected only once.
        /// </summary>
        private static readonly Dictionary<Type, IDictionary> _lookupValues = new Dictionary<Type, IDictionary>();
        private static readonly Dictionary<Type, IDictionary> _shortLookupValues = new Dictionary<Type, IDictionary>();
        private static readonly Dictionary<Type, IDictionary> _excludedValues = new Dictionary<Type, IDictionary>();

        public string GetString(object value, bool useShortStrings = false)
        {
            var type = value.GetType();

            if (!type.GetTypeInfo().IsEnum)
            {
                return value.ToString();
            }

            // PopulateEnumValues fills all three caches together, so checking one shows whether
            // the type has been seen.
            if (!_lookupValues.ContainsKey(type))
            {
                PopulateEnumValues(type);
            }

            // Exclusion wins over any label, so Gender.None gives an empty string despite its
            // DisplayString. A flags combination such as AthleteStatus Exhibition | Foreign (3)
            // matches no field, so it falls through to ToString and gives "Exhibition, Foreign".
            if (_excludedValues[type].Contains(value))
            {
                return string.Empty;
            }

            if (useShortStrings)
            {
                // A value missing here falls to ToString below, not to the full label. The short
                // table already holds the full label wherever no short one exists.
                if (_shortLookupValues[type].Contains(value))
                {
                    return (string)_shortLookupValues[type][value];
                }
            }
            else
            {
                if (_lookupValues[type].Contains(value))
                {
                    return (string)_lookupValues[type][value];
                }
            }

            return value.ToString();
        }

        private void PopulateEnumValues(Type enumType)
        {
            // Builds Dictionary<TEnum, string> at run time, so keys compare as values of this
            // enum. The IDictionary view lets boxed values be added and looked up.
            var dictType = typeof(Dictionary<,>).GetGenericTypeDefinition().MakeGenericType(enumType, typeof(string));
            var dict = (IDictionary)Activator.CreateInstance(dictType);
            var dictShort = (IDictionary)Activator.CreateInstance(dictType);
            // Only the keys of the exclusion map matter; its values are empty strings.
            var dictExclusions = (IDictionary) Activator.CreateInstance(dictType);

            // An enum's members are its public static fields. The instance field holding the
            // underlying value is not static and is skipped.
            foreach (var field in enumType.GetRuntimeFields().Where(f => f.IsPublic  && f.IsStatic))
            {
                DisplayStringAttribute[] displayStringAttrs = (DisplayStringAttribute[])field.GetCustomAttributes(typeof(DisplayStringAttribute), false);
                DisplayExclusionAttribute[] displayExclusionAttrs = (DisplayExclusionAttribute[])field.GetCustomAttributes(typeof(DisplayExclusionAttribute), false);
                ShortDisplayStringAttribute[] shortDisplayStringAttrs = (ShortDisplayStringAttribute[])field.GetCustomAttributes(typeof(ShortDisplayStringAttribute), false);

                string displayString = GetDisplayStringValue(displayStringAttrs, enumType);
                bool exclusion = GetDisplayExclusionValue(displayExclusionAttrs);
                string shortDisplayString = GetShortDisplayString(shortDisplayStringAttrs, enumType);
                object value = field.GetValue(null);

                // Excluded members get neither a full nor a short label.
                if (exclusion)
                {
                    dictExclusions.TryAdd(value, string.Empty);
                    continue;
                }

                // This covers both a member with no DisplayString and a ResourceKey the resource
                // set lacks, where the lookup returns null. In both cases the member's declared
                // name is used.
                if (displayString == null)
                {
                    displayString = GetBackupDisplayStringValue(value);
                }

                if (displayString != null && !exclusion)
                {
                    // TryAdd keeps the first label when two members share a numeric value, where
                    // Add would throw on the duplicate key.
                    dict.TryAdd(value, displayString);
                }

                // Short labels fall back to the full label, so short output differs only where a
                // ShortDisplayString is given.
                dictShort.TryAdd(value, shortDisplayString ?? displayString);
            }

            // TryAdd leaves tables already stored for the type in place rather than throwing.
            _lookupValues.TryAdd(enumType, dict);
            _shortLookupValues.TryAdd(enumType, dictShort);
            _excludedValues.TryAdd(enumType, dictExclusions);
        }

        private string GetShortDisplayString(ShortDisplayStringAttribute[] a, Type enumType)
        {
            if (a == null || a.Length == 0)
                return null;

            ShortDisplayStringAttribute displayAttr = a[0];

            if (!string.IsNullOrEmpty(displayAttr.ResourceKey))
            {
                // The base name is the enum assembly's name plus ".Properties.Resources". Lookups
                // use the current UI culture at first use, and labels already cached don't follow
                // later culture changes.
                ResourceManager rm = new ResourceManager(enumType.GetTypeInfo().Assembly.GetName().Name + ".Properties.Resources", enumType.GetTypeInfo().Assembly);
                return rm.GetString(displayAttr.ResourceKey);
            }

            // Without a ResourceKey the literal constructor text is returned. The parameterless
            // constructor leaves it null, and the caller then falls back to the full label.
            return displayAttr.Value;
        }

        private string GetBackupDisplayStringValue(object enumValue)
        {
            // Enum.GetName returns the member's declared identifier.
            return Enum.GetName(enumValue.GetType(), enumValue);
        }

        private string GetDisplayStringValue(DisplayStringAttribute[] a, Type type)
        {
            if (a == null || a.Length == 0)
                return null;

            // Same rule as the short label: a non-empty ResourceKey beats the constructor text,
            // which may be null.
            DisplayStringAttribute displayAttr = a[0];

            if (!string.IsNullOrEmpty(displayAttr.ResourceKey))
            {
                ResourceManager rm = new ResourceManager(type.GetTypeInfo().Assembly.GetName().Name + ".Properties.Resources", type.GetTypeInfo().Assembly);
                return rm.GetString(displayAttr.ResourceKey);
            }

            return displayAttr.Value;
        }

        private bool GetDisplayExclusionValue(DisplayExclusionAttribute[] a)
        {
            if (a == null || a.Length == 0)
                return false;

            // Only the first attribute is read, and DisplayExclusion(false) keeps a member shown.
            return a[0].Value;
        }
    }
}
