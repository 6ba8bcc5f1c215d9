/*
 * Holds the settings of one display item, tells listeners when any of them changes, and writes
 * those settings to XML and reads them back. Each property setter compares the new value with the
 * stored one and calls OnPropertyChanged only on a change, which passes the property name to
 * PropertyChanged subscribers. ToXml writes an element named after ItemType with a Name attribute,
 * one DisplayString child per localized string, and then only the fields that ItemType uses.
 * LoadFromXml reads the same shape back into a new instance built by the constructor. Setting
 * DisplayName also rewrites the en-US entry of LocalizedDisplayStrings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Welvanix.DisplayLink.Interfaces.Inputs;
namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    /// <summary>
    /// Defines an item to be displayed on the display and used in a display mapping.
    /// </summary>
    public class DataItem : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Sets the values that callers and LoadFromXml start from: one digit in module 1 at digit
        /// 0, a MaxCount of 0 and a repeat mode of None. It also creates the
        /// LocalizedDisplayStrings dictionary, which the DisplayName setter writes into, so the
        /// dictionary exists before any property is set. ItemType keeps its enum default and
        /// DisplayName stays null until set.
        /// </summary>
        public DataItem()
        {
            Name = "NewItem";
            DigitCount = 1;
            Module = 1;
            StartDigit = 0;
            MaxCount = 0;
            LocalizedDisplayStrings = new ObservableDictionary<string, string>();
            RepeatPattern = new RepeatPattern
                {
                    RepeatMode = RepeatMode.None
                };
        }

        private DataItemType _itemType;

        /// <summary>
        /// Chooses which of the other properties ToXml writes and LoadFromXml reads, and gives the
        /// XML element its name.
        /// </summary>
        public DataItemType ItemType
        {
            get { return _itemType; }
            set
            {
                // PropertyChanged is raised only when the value differs, so assigning the same
                // value again raises nothing; the other setters below follow the same pattern.
                if (_itemType != value)
                {
                    _itemType = value;
                    OnPropertyChanged();
                }
            }
        }


        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged();
                }
            }
        }

        private String _displayName;

        /// <summary>
        /// Mirrored into the en-US entry of LocalizedDisplayStrings. Editing that entry directly in
        /// the dictionary does not update this property, and this setter raises PropertyChanged
        /// only for DisplayName, not for LocalizedDisplayStrings.
        /// </summary>
        public String DisplayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    string des;
                    // Any existing en-US entry is removed first, so Add inserts into a free key
                    // and the entry ends up holding the new DisplayName.
                    if (LocalizedDisplayStrings.TryGetValue("en-US", out des))
                    {
                        LocalizedDisplayStrings.Remove("en-US");
                    }
                    LocalizedDisplayStrings.Add("en-US", _displayName);
                    OnPropertyChanged();
                }
            }
        }

        private ObservableDictionary<string, string> _localizedDisplayStrings;

        /// <summary>
        /// Maps a language key such as en-US to display text, and ToXml writes one DisplayString
        /// per entry. Adding or removing entries goes through the dictionary itself, so only
        /// replacing the whole dictionary instance raises PropertyChanged for this property.
        /// </summary>
        public ObservableDictionary<string, string> LocalizedDisplayStrings
        {
            get { return _localizedDisplayStrings; }
            set
            {
                if (_localizedDisplayStrings != value)
                {
                    _localizedDisplayStrings = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _defaultValue;
        /// <summary>
        /// Written for digit, score, set score and time items. A null value is written as an empty
        /// element and read back as an empty string.
        /// </summary>
        public string DefaultValue
        {
            get { return _defaultValue; }
            set
            {
                if (_defaultValue != value)
                {
                    _defaultValue = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _prefixText;
        /// <summary>
        /// Written only for digit, score and set score items, and only when not null. A null prefix
        /// therefore stays null after a save and load, while an empty prefix comes back as an empty
        /// string.
        /// </summary>
        public string PrefixText
        {
            get { return _prefixText; }
            set
            {
                if (_prefixText != value)
                {
                    _prefixText = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _digitCount;
        /// <summary>
        /// For packed digit items this count is stored in XML as BitCount rather than DigitCount.
        /// </summary>
        public int DigitCount
        {
            get { return _digitCount; }
            set
            {
                if (_digitCount != value)
                {
                    _digitCount = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _startDigit;
        /// <summary>
        /// For packed digit items this value is stored in XML as BitOffset.
        /// </summary>
        public int StartDigit
        {
            get { return _startDigit; }
            set
            {
                if (_startDigit != value)
                {
                    _startDigit = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _module;
        public int Module
        {
            get { return _module; }
            set
            {
                if (_module != value)
                {
                    _module = value;
                    OnPropertyChanged();
                }
            }
        }

        private int? _decimalPosition;
        /// <summary>
        /// Null means no decimal position: ToXml then leaves out the element and LoadFromXml leaves
        /// the property null.
        /// </summary>
        public int? DecimalPosition
        {
            get { return _decimalPosition; }
            set
            {
                if (_decimalPosition != value)
                {
                    _decimalPosition = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _maxCount;
        /// <summary>
        /// Saved only for segment boolean items, and their XML must contain a MaxCount element when
        /// loaded.
        /// </summary>
        public int MaxCount
        {
            get { return _maxCount; }
            set
            {
                if (_maxCount != value)
                {
                    _maxCount = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _trueFontName;
        /// <summary>
        /// When this is null or empty, ToXml writes no TrueConditionItem, so TrueCharacter is not
        /// saved either.
        /// </summary>
        public string TrueFontName
        {
            get { return _trueFontName; }
            set
            {
                if (_trueFontName != value)
                {
                    _trueFontName = value;
                    OnPropertyChanged();
                }
            }
        }

        private char _trueCharacter;
        /// <summary>
        /// Stored in XML as its numeric character code, so 'A' becomes 65, and LoadFromXml casts
        /// the parsed number back to char.
        /// </summary>
        public char TrueCharacter
        {
            get { return _trueCharacter; }
            set
            {
                if (_trueCharacter != value)
                {
                    _trueCharacter = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _falseFontName;
        /// <summary>
        /// Follows the same rule as TrueFontName, for the FalseConditionItem element.
        /// </summary>
        public string FalseFontName
        {
            get { return _falseFontName; }
            set
            {
                if (_falseFontName != value)
                {
                    _falseFontName = value;
                    OnPropertyChanged();
                }
            }
        }

        private char _falseCharacter;
        public char FalseCharacter
        {
            get { return _falseCharacter; }
            set
            {
                if (_falseCharacter != value)
                {
                    _falseCharacter = value;
                    OnPropertyChanged();
                }
            }
        }

        private RepeatPattern _repeatPattern;
        /// <summary>
        /// Changing RepeatMode or DigitOffset on the existing object does not go through this
        /// setter, so DataItem raises no PropertyChanged for it; LoadFromXml fills the pattern in
        /// this way.
        /// </summary>
        public RepeatPattern RepeatPattern
        {
            get { return _repeatPattern; }
            set
            {
                if (_repeatPattern != value)
                {
                    _repeatPattern = value;
                    OnPropertyChanged();
                }
            }
        }

        private int? _startingSegment;
        /// <summary>
        /// Optional starting segment for segment boolean items; when it is null, ToXml leaves it
        /// out of the XML.
        /// </summary>
        public int? StartingSegment
        {
            get { return _startingSegment; }
            set
            {
                if (_startingSegment != value)
                {
                    _startingSegment = value;
                    OnPropertyChanged();
                }
            }
        }

        #region XML serialization

        /// <summary>
        /// Names the element after the ItemType enum value, so LoadFromXml can recover the type by
        /// parsing the element name. The name and display strings come first, then the switch adds
        /// only the fields each type uses. A DynamicGraphicItem gets nothing beyond the name and
        /// display strings, and an ItemType with no case here throws ArgumentOutOfRangeException.
        /// </summary>
        public XElement ToXml()
        {
            XElement element = new XElement(Enum.GetName(typeof(DataItemType), ItemType));
            element.Add(new XAttribute("Name", Name));
            foreach (KeyValuePair<string, string> localizedString in LocalizedDisplayStrings)
            {
                element.Add(new XElement("DisplayString",
                    new XAttribute("Language", localizedString.Key), localizedString.Value));
            }

            switch (ItemType)
            {
                case DataItemType.DigitDataItem:
                case DataItemType.ScoreDataItem:
                case DataItemType.SetScoreDataItem:
                    element.Add(new XElement("Module", Module));
                    element.Add(new XElement("StartDigit", StartDigit));
                    element.Add(new XElement("DigitCount", DigitCount));
                    element.Add(new XElement("DefaultValue", DefaultValue));
                    if (PrefixText != null)
                    {
                        element.Add(new XElement("PrefixText", PrefixText));
                    }
                    if (DecimalPosition != null)
                    {
                        element.Add(new XElement("DecimalPosition", DecimalPosition));
                    }

                    // Each handled mode writes a Mode child, and ByDigitOffset also writes
                    // DigitOffset; these are the two values LoadFromXml reads back.
                    if (RepeatPattern != null)
                    {
                        XElement pattern = new XElement("RepeatPattern");
                        switch (RepeatPattern.RepeatMode)
                        {
                            case RepeatMode.ByDigitOffset:
                                pattern.Add(new XElement("Mode", "ByDigitOffset"));
                                pattern.Add(new XElement("DigitOffset", RepeatPattern.DigitOffset));
                                break;
                            case RepeatMode.ByModule:
                                pattern.Add(new XElement("Mode", "ByModule"));
                                break;
                            case RepeatMode.None:
                                pattern.Add(new XElement("Mode", "None"));
                                break;
                        }
                        element.Add(pattern);
                    }
                    break;
                // Time items keep the module and digit fields but write no prefix, decimal
                // position or repeat pattern.
                case DataItemType.TimeDataItem:
                    element.Add(new XElement("Module", Module));
                    element.Add(new XElement("StartDigit", StartDigit));
                    element.Add(new XElement("DigitCount", DigitCount));
                    element.Add(new XElement("DefaultValue", DefaultValue));
                    break;
                // Boolean items store a font and character for each state, and each state's
                // element is written only when its font name is set.
                case DataItemType.DecimalBooleanItem:
                    element.Add(new XElement("Module", Module));
                    element.Add(new XElement("StartDigit", StartDigit));
                    if (!string.IsNullOrEmpty(TrueFontName))
                    {
                        var trueItem = new XElement("TrueConditionItem");
                        trueItem.Add(new XElement("FontAndCharacter",
                            new XElement("FontName", TrueFontName),
                            new XElement("Character", (int)TrueCharacter)));
                        element.Add(trueItem);
                    }
                    if (!string.IsNullOrEmpty(FalseFontName))
                    {
                        var falseItem = new XElement("FalseConditionItem");
                        falseItem.Add(new XElement("FontAndCharacter",
                            new XElement("FontName", FalseFontName),
                            new XElement("Character", (int)FalseCharacter)));
                        element.Add(falseItem);
                    }
                    break;
                // Writes the same fields as the decimal boolean case, plus MaxCount and an
                // optional StartingSegment.
                case DataItemType.SegmentBooleanItem:
                    {
                        element.Add(new XElement("Module", Module));
                        element.Add(new XElement("StartDigit", StartDigit));
                        element.Add(new XElement("MaxCount", MaxCount));
                        if (StartingSegment != null)
                        {
                            element.Add(new XElement("StartingSegment", StartingSegment));
                        }
                        if (!string.IsNullOrEmpty(TrueFontName))
                        {
                            var trueItem = new XElement("TrueConditionItem");
                            trueItem.Add(new XElement("FontAndCharacter",
                                new XElement("FontName", TrueFontName),
                                new XElement("Character", (int)TrueCharacter)));
                            element.Add(trueItem);
                        }
                        if (!string.IsNullOrEmpty(FalseFontName))
                        {
                            var falseItem = new XElement("FalseConditionItem");
                            falseItem.Add(new XElement("FontAndCharacter",
                                new XElement("FontName", FalseFontName),
                                new XElement("Character", (int)FalseCharacter)));
                            element.Add(falseItem);
                        }
                        break;
                    }
                case DataItemType.PackedDigitDataItem:
                case DataItemType.PackedDigitGlyphItem:
                    element.Add(new XElement("Module", Module));
                    // Packed items reuse DigitCount and StartDigit as bit count and bit offset,
                    // and write no DefaultValue or prefix.
                    element.Add(new XElement("BitCount", DigitCount));
                    element.Add(new XElement("BitOffset", StartDigit));
                    if (RepeatPattern != null)
                    {
                        XElement pattern = new XElement("RepeatPattern");
                        switch (RepeatPattern.RepeatMode)
                        {
                            case RepeatMode.ByDigitOffset:
                                pattern.Add(new XElement("Mode", "ByDigitOffset"));
                                pattern.Add(new XElement("DigitOffset", RepeatPattern.DigitOffset));
                                break;
                            case RepeatMode.ByModule:
                                pattern.Add(new XElement("Mode", "ByModule"));
                                break;
                            case RepeatMode.None:
                                pattern.Add(new XElement("Mode", "None"));
                                break;
                        }
                        element.Add(pattern);
                    }
                    break;
                case DataItemType.DynamicGraphicItem:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return element;
        }

        /// <summary>
        /// Starts from a newly constructed DataItem, so any field the XML does not carry keeps its
        /// constructor default, for example Module 1 for a DynamicGraphicItem. The element's local
        /// name must be a DataItemType name, or Enum.Parse throws. The Name attribute and each
        /// required child element must be present, and the parsed ones must be numeric, or the read
        /// throws instead of returning a partial item.
        /// </summary>
        public static DataItem LoadFromXml(XElement element)
        {
            DataItem di = new DataItem();
            DataItemType itemType = (DataItemType)Enum.Parse(typeof(DataItemType), element.Name.LocalName);
            di.ItemType = itemType;
            di.Name = element.Attribute("Name").Value;
            foreach (XElement localeElement in element.Elements("DisplayString"))
            {
                di.LocalizedDisplayStrings.Add(
                    localeElement.Attribute("Language").Value, localeElement.Value);
                // Each DisplayString is added to the dictionary first. For en-US, setting
                // DisplayName then replaces that same entry with the same text, so the dictionary
                // keeps one en-US entry and DisplayName is filled. Without an en-US string,
                // DisplayName stays null.
                if (localeElement.Attribute("Language").Value == "en-US")
                {
                    di.DisplayName = localeElement.Value;
                }
            }

            switch (itemType)
            {
                case DataItemType.DigitDataItem:
                case DataItemType.ScoreDataItem:
                case DataItemType.SetScoreDataItem:
                    di.Module = int.Parse(element.Element("Module").Value);
                    di.StartDigit = int.Parse(element.Element("StartDigit").Value);
                    di.DigitCount = int.Parse(element.Element("DigitCount").Value);
                    di.DefaultValue = element.Element("DefaultValue").Value;
                    var po = element.Element("PrefixText");
                    if (po != null)
                    {
                        di.PrefixText = po.Value;
                    }
                    // The pattern is reset to None before reading, so a missing RepeatPattern
                    // element or an unrecognized Mode string leaves the item with no repeat.
                    di.RepeatPattern = new RepeatPattern()
                    {
                        RepeatMode = RepeatMode.None
                    };
                    if (element.Element("DecimalPosition") != null)
                    {
                        di.DecimalPosition = int.Parse(element.Element("DecimalPosition").Value);
                    }
                    if (element.Element("RepeatPattern") != null)
                    {
                        var mode = element.Element("RepeatPattern").Element("Mode").Value;
                        if (mode == "ByDigitOffset")
                        {
                            di.RepeatPattern.RepeatMode = RepeatMode.ByDigitOffset;
                            // ByDigitOffset needs a DigitOffset child; ByModule reads nothing
                            // more.
                            di.RepeatPattern.DigitOffset =
                                int.Parse(element.Element("RepeatPattern").Element("DigitOffset").Value);
                        }
                        else if (mode == "ByModule")
                        {
                            di.RepeatPattern.RepeatMode = RepeatMode.ByModule;
                        }
                    }
                    break;
                case DataItemType.TimeDataItem:
                    di.Module = int.Parse(element.Element("Module").Value);
                    di.StartDigit = int.Parse(element.Element("StartDigit").Value);
                    di.DigitCount = int.Parse(element.Element("DigitCount").Value);
                    di.DefaultValue = element.Element("DefaultValue").Value;
                    break;
                case DataItemType.DecimalBooleanItem:
                    di.Module = int.Parse(element.Element("Module").Value);
                    di.StartDigit = int.Parse(element.Element("StartDigit").Value);
                    if (element.Element("TrueConditionItem") != null)
                    {
                        // A condition element without FontAndCharacter leaves that state's font
                        // null and its character at the default. When FontAndCharacter is present,
                        // it must contain both FontName and Character.
                        if (element.Element("TrueConditionItem").Element("FontAndCharacter") != null)
                        {
                            di.TrueFontName = element.Element("TrueConditionItem").Element("FontAndCharacter")
                                .Element("FontName").Value;
                            di.TrueCharacter = (char)
                                int.Parse(element.Element("TrueConditionItem").Element("FontAndCharacter")
                                .Element("Character").Value);
                        }
                    }
                    if (element.Element("FalseConditionItem") != null)
                    {
                        if (element.Element("FalseConditionItem").Element("FontAndCharacter") != null)
                        {
                            di.FalseFontName = element.Element("FalseConditionItem").Element("FontAndCharacter")
                                .Element("FontName").Value;
                            di.FalseCharacter = (char)
                                int.Parse(element.Element("FalseConditionItem").Element("FontAndCharacter")
                                .Element("Character").Value);
                        }
                    }
                    break;
                case DataItemType.SegmentBooleanItem:
                    di.Module = int.Parse(element.Element("Module").Value);
                    di.StartDigit = int.Parse(element.Element("StartDigit").Value);
                    di.MaxCount = int.Parse(element.Element("MaxCount").Value);
                    // StartingSegment is optional and stays null when absent.
                    if (element.Element("StartingSegment") != null)
                    {
                        di.StartingSegment = int.Parse(element.Element("StartingSegment").Value);
                    }
                    if (element.Element("TrueConditionItem") != null)
                    {
                        if (element.Element("TrueConditionItem").Element("FontAndCharacter") != null)
                        {
                            di.TrueFontName = element.Element("TrueConditionItem").Element("FontAndCharacter")
                                .Element("FontName").Value;
                            di.TrueCharacter = (char)
                                int.Parse(element.Element("TrueConditionItem").Element("FontAndCharacter")
                                .Element("Character").Value);
                        }
                    }
                    if (element.Element("FalseConditionItem") != null)
                    {
                        if (element.Element("FalseConditionItem").Element("FontAndCharacter") != null)
                        {
                            di.FalseFontName = element.Element("FalseConditionItem").Element("FontAndCharacter")
                                .Element("FontName").Value;
                            di.FalseCharacter = (char)
                                int.Parse(element.Element("FalseConditionItem").Element("FontAndCharacter")
                                .Element("Character").Value);
                        }
                    }
                    break;
                case DataItemType.PackedDigitDataItem:
                case DataItemType.PackedDigitGlyphItem:
                    di.Module = int.Parse(element.Element("Module").Value);
                    // BitCount and BitOffset map back onto DigitCount and StartDigit, the reverse
                    // of what ToXml does.
                    di.DigitCount = int.Parse(element.Element("BitCount").Value);
                    di.StartDigit = int.Parse(element.Element("BitOffset").Value);
                    di.RepeatPattern = new RepeatPattern()
                    {
                        RepeatMode = RepeatMode.None
                    };
                    if (element.Element("RepeatPattern") != null)
                    {
                        var mode = element.Element("RepeatPattern").Element("Mode").Value;
                        if (mode == "ByDigitOffset")
                        {
                            di.RepeatPattern.RepeatMode = RepeatMode.ByDigitOffset;
                            di.RepeatPattern.DigitOffset =
                                int.Parse(element.Element("RepeatPattern").Element("DigitOffset").Value);
                        }
                        else if (mode == "ByModule")
                        {
                            di.RepeatPattern.RepeatMode = RepeatMode.ByModule;
                        }
                    }
                    break;
                case DataItemType.DynamicGraphicItem:
                    break;
                // Reached for a DataItemType name that Enum.Parse accepts but that has no case
                // above.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return di;
        }
        #endregion
        /// <summary>
        /// Notifies observers that something on this object has changed.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local before the null check, so a subscriber removed on
        /// another thread between the check and the call cannot leave a null delegate to invoke.
        /// CallerMemberName fills in propertyName with the calling property's name, so setters need
        /// not pass it.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
