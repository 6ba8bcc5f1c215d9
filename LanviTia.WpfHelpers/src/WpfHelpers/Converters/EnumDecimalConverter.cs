/*
 * Maps each public member of an enum type to a text label such as "5m" for binding, and maps
 * labels back to members. Assigning Type builds two dictionaries in SetDisplayNames: the forward
 * one serves Convert and DisplayNames, and the reverse one serves ConvertBack. The number shown
 * comes from a DisplayDecimal attribute, else from a matching OverriddenDisplayEntries item, else
 * from the member's numeric value. Members hidden by Browsable(false), DisplayExclusion or
 * ExcludeFromDisplay get no label in either direction.
 */
namespace LanviTia.WpfHelpers.Converters
{
    using LanviTia.CommonData.Attributes;
    using LanviTia.WpfHelpers.Helpers;
    
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Data;

    public class EnumDecimalConverter : IValueConverter
    {
        #region Fields

        /// <summary>
        /// Created as a Dictionary keyed by the enum type with string values, so Convert can index
        /// it with a boxed member.
        /// </summary>
        private IDictionary _displayValues;
        private List<EnumDecimalDisplayEntry> _overriddenDisplayEntries;
        /// <summary>
        /// Created as a Dictionary from the label string to the enum type; it is filled in step
        /// with _displayValues, one pair per labelled member.
        /// </summary>
        private IDictionary _reverseValues;
        private Type _type;

        #endregion

        #region Constructors

        public EnumDecimalConverter()
        {
        }

        public EnumDecimalConverter(Type type)
        {
            Type = type;
        }
        #endregion

        #region Properties

        public IEnumerable<string> DisplayNames
        {
            get
            {
                if (_displayValues == null)
                {
                    SetDisplayNames();
                }

                // The value collection of the generic dictionary is cast to IEnumerable<string>,
                // and the copy keeps callers from changing the map.
                var names = new List<string>((IEnumerable<string>)_displayValues.Values);
                return names.AsReadOnly();
            }
        }

        /// <summary>
        /// Entries are read only while SetDisplayNames runs, so they must be added before Type is
        /// assigned; entries added later do not change existing labels.
        /// </summary>
        public List<EnumDecimalDisplayEntry> OverriddenDisplayEntries
        {
            get
            {
                if (_overriddenDisplayEntries == null)
                {
                    _overriddenDisplayEntries = new List<EnumDecimalDisplayEntry>();
                }
                return _overriddenDisplayEntries;
            }
        }

        public Type Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (!value.IsEnum)
                {
                    throw new ArgumentException("parameter is not an Enumermated type", "value");
                }
                _type = value;
                // Both maps are rebuilt from scratch each time Type changes.
                SetDisplayNames();
            }
        }
        #endregion

        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_displayValues != null)
            {
                // For a value with no label, such as an excluded member, the non-generic indexer
                // gives null.
                return _displayValues[value];
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_reverseValues != null)
            {
                return _reverseValues[value];
            }
            return null;
        }

        #region Private Methods

        /// <summary>
        /// Used only when a member has no DisplayDecimal attribute. An entry matches when its
        /// EnumValue text parses to this member; a matching excluded entry gives null so the member
        /// is dropped, and without a match the member's own numeric value is used, e.g. a member
        /// equal to 3 shows as 3.
        /// </summary>
        private double? GetBackupDisplayDecimalValue(object enumValue)
        {
            if (_overriddenDisplayEntries != null && _overriddenDisplayEntries.Count > 0)
            {
                var result = _overriddenDisplayEntries.Find(entry =>
                {
                    var enumValueTest = Enum.Parse(_type, entry.EnumValue);
                    return enumValue.Equals(enumValueTest);
                });
                if(result != null)
                {
                    if(result.ExcludeFromDisplay)
                    {
                        return null;
                    }

                    return result.DisplayDecimal;
                }
            }
            return System.Convert.ToDouble(enumValue);
        }

        /// <summary>
        /// Only the first attribute counts; null means the member has none.
        /// </summary>
        private double? GetDisplayDecimalValue(DisplayDecimalAttribute[] a)
        {
            if (a == null || a.Length == 0)
            {
                return null;
            }
            
            return a[0].Value;
        }

        private bool GetDisplayExclusionValue(DisplayExclusionAttribute[] a)
        {
            if (a == null || a.Length == 0)
            {
                return false;
            }

            return a[0].Value;
        }

        private void SetDisplayNames()
        {
            var dictionaryType = typeof(Dictionary<,>);
            var genericDictionaryType = dictionaryType.GetGenericTypeDefinition().MakeGenericType(_type, typeof(string));
            _displayValues = (IDictionary)Activator.CreateInstance(genericDictionaryType);
            _reverseValues = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).GetGenericTypeDefinition().MakeGenericType(typeof(string), _type));
            // The public static fields of an enum type are its members.
            foreach (var fieldInfo in _type.GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                bool isVisible = !((BrowsableAttribute[])fieldInfo.GetCustomAttributes(typeof(BrowsableAttribute), false)).Any(b => !b.Browsable);
                if(isVisible)
                {
                    DisplayDecimalAttribute[] displayDecimalAttributes = (DisplayDecimalAttribute[])fieldInfo.GetCustomAttributes(typeof(DisplayDecimalAttribute), false);
                    DisplayExclusionAttribute[] displayExcludeAttr = (DisplayExclusionAttribute[])fieldInfo.GetCustomAttributes(typeof(DisplayExclusionAttribute), false);

                    var  displayDecimalValue = GetDisplayDecimalValue(displayDecimalAttributes);
                    bool displayExclusionValue = GetDisplayExclusionValue(displayExcludeAttr);

                    var enumValue = fieldInfo.GetValue(null);

                    if (!displayDecimalValue.HasValue)
                    {
                        displayDecimalValue = GetBackupDisplayDecimalValue(enumValue);
                    }

                    if (displayDecimalValue.HasValue && displayExclusionValue == false)
                    {
                        // Whole numbers drop the fraction, e.g. 5.0 gives "5m", while others keep
                        // one digit, e.g. 2.46 gives "2.5m"; the current culture decides the
                        // decimal separator.
                        if(displayDecimalValue.Value.IsInteger())
                        {
                            // Add throws on a repeated key, so two members with the same value, or
                            // two that format to the same text, stop the build.
                            _displayValues.Add(enumValue, string.Format("{0:0}m", displayDecimalValue));
                            _reverseValues.Add(string.Format("{0:0}m", displayDecimalValue), enumValue);
                        }
                        else
                        {
                            _displayValues.Add(enumValue, string.Format("{0:0.0}m", displayDecimalValue));
                            _reverseValues.Add(string.Format("{0:0.0}m", displayDecimalValue), enumValue);
                        }
                        
                    }
                    
                }
            }
        }
        #endregion
        #endregion
    }
}
