/*
 * Holds one configurable GUI item and converts it to and from XML. The item has a type, a name,
 * per-language display strings, and either a text length limit or a font and character pair for
 * its true and false states. ToXml writes an element named after the item type, and LoadFromXml
 * reads the same shape back, so the two methods must change together to keep round trips working.
 * The DisplayName setter copies its value into the "en-US" entry of LocalizedDisplayStrings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;

namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    public class GuiItem : INotifyPropertyChanged
    {
        private GuiItemType _itemType;
        /// <summary>
        /// The dictionary is created here because the DisplayName setter and LoadFromXml write into
        /// it without checking it for null.
        /// </summary>
        public GuiItem()
        {
            Name = "NewItem";
            LocalizedDisplayStrings = new ObservableDictionary<string, string>();
        }

        public GuiItemType ItemType
        {
            get { return _itemType; }
            set
            {
                if(_itemType != value)
                {
                    _itemType = value;
                }
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if(_name != value)
                {
                    _name = value;
                }
            }
        }

        private string _displayName;
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                if (_displayName != value)
                {
                    _displayName = value;
                    string oldVal;
                    // The existing "en-US" entry is removed before adding, so the key is replaced
                    // rather than added a second time; e.g. setting "Start" and then "Go" leaves
                    // one entry, "en-US" mapped to "Go".
                    if(LocalizedDisplayStrings.TryGetValue("en-US", out oldVal))
                    {
                        LocalizedDisplayStrings.Remove("en-US");
                    }
                    LocalizedDisplayStrings.Add("en-US", _displayName);
                }
            }
        }

        /// <summary>
        /// Replacing this dictionary does not update DisplayName, and setting it to null makes the
        /// next DisplayName change fail.
        /// </summary>
        private ObservableDictionary<string, string> _localizedDisplayStrings;
        public ObservableDictionary<string, string> LocalizedDisplayStrings
        {
            get { return _localizedDisplayStrings; }
            set
            {
                if(_localizedDisplayStrings != value)
                {
                    _localizedDisplayStrings = value;
                }
            }
        }

        /// <summary>
        /// Written and read only for TextIem items; BooleanItem ignores it.
        /// </summary>
        private int _maxLength;
        public int MaxLength
        {
            get { return _maxLength; }
            set
            {
                if(_maxLength != value)
                {
                    _maxLength = value;
                }
            }
        }

        /// <summary>
        /// Builds the element in the layout LoadFromXml expects: the name comes from the enum, then
        /// a Name attribute, one DisplayString child per language, and then type-specific children.
        /// </summary>
        public XElement ToXml()
        {
            var returnValue = new XElement(Enum.GetName(typeof(GuiItemType), ItemType));
            returnValue.Add(new XAttribute("Name", Name));
            foreach( var item in LocalizedDisplayStrings )
            {
                returnValue.Add(new XElement("DisplayString", new XAttribute("Language", item.Key), item.Value ));         
            }
            switch (ItemType)
            {
                // TextIem items always write MaxLength, which LoadFromXml requires for this type.
                case GuiItemType.TextIem:

                    returnValue.Add(new XElement("MaxLength", MaxLength));
                    break;
                case GuiItemType.BooleanItem:
                    // A condition element is written only when its font name is non-empty, so a
                    // character set without a font name is dropped and loads back as its default.
                    if(!string.IsNullOrEmpty(TrueFontName))
                    {
                        XElement trueItemMarkup = new XElement("TrueConditionItem");
                        // The character is stored as its integer code, e.g. 'A' is written as 65,
                        // and LoadFromXml casts it back to char.
                        trueItemMarkup.Add(new XElement("FontAndCharacter",
                            new XElement("FontName", TrueFontName),
                            new XElement("Character", (int)TrueCharacter)));
                        returnValue.Add(trueItemMarkup);
                    }
                    if (!string.IsNullOrEmpty(FalseFontName))
                    {
                        XElement falseItemMarkup = new XElement("FalseConditionItem");
                        falseItemMarkup.Add(new XElement("FontAndCharacter",
                            new XElement("FontName", FalseFontName),
                            new XElement("Character", (int)FalseCharacter)));
                        returnValue.Add(falseItemMarkup);
                    }
                    break;
                default:
                    // Item types other than these two are rejected with an exception.
                    throw new ArgumentOutOfRangeException();
            }

            return returnValue;
        }

        /// <summary>
        /// Rebuilds an item from an element written by ToXml. It throws on a missing Name
        /// attribute, a missing Language attribute, or an element name that is not a GuiItemType
        /// member.
        /// </summary>
        public static GuiItem LoadFromXml(XElement element)
        {
            GuiItem returnValue = new GuiItem();
            var itemType = (GuiItemType)Enum.Parse(typeof(GuiItemType), element.Name.LocalName);
            returnValue.ItemType = itemType;
            returnValue.Name = element.Attribute("Name").Value;
            var displayStrings = element.Elements("DisplayString");
            foreach (var displayString in displayStrings)
            {
                returnValue.LocalizedDisplayStrings.Add(displayString.Attribute("Language").Value, displayString.Value);
                // The pair was already added above, so the DisplayName setter finds the "en-US"
                // key, removes it and adds it again with the same text; no duplicate key arises.
                if (displayString.Attribute("Language").Value == "en-US")
                {
                    returnValue.DisplayName = displayString.Value;
                }
            }
            
            switch (itemType)
            {
                case GuiItemType.TextIem:
                    // The MaxLength child must be present and hold an integer, otherwise this
                    // throws.
                    returnValue.MaxLength = int.Parse(element.Element("MaxLength").Value);
                    break;
                case GuiItemType.BooleanItem:
                    if (element.Element("TrueConditionItem") != null)
                    {
                        // A condition without FontAndCharacter is skipped, leaving the font name
                        // null and the character '\0'; when FontAndCharacter is present, FontName
                        // and Character are both required.
                        if (element.Element("TrueConditionItem").Element("FontAndCharacter") != null)
                        {
                            returnValue.TrueFontName = element.Element("TrueConditionItem").Element("FontAndCharacter").Element("FontName").Value;
                            returnValue.TrueCharacter = (char)int.Parse(element.Element("TrueConditionItem").Element("FontAndCharacter").Element("Character").Value);
                        }
                    }
                    if (element.Element("FalseConditionItem") != null)
                    {
                        if (element.Element("FalseConditionItem").Element("FontAndCharacter") != null)
                        {
                            returnValue.FalseFontName = element.Element("FalseConditionItem").Element("FontAndCharacter").Element("FontName").Value;
                            returnValue.FalseCharacter = (char)int.Parse(element.Element("FalseConditionItem").Element("FontAndCharacter").Element("Character").Value);
                        }
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return returnValue;
        }

        /// <summary>
        /// A non-empty value here is what makes ToXml write the TrueConditionItem; FalseFontName
        /// does the same for FalseConditionItem.
        /// </summary>
        private string _trueFontName;
        public string TrueFontName
        {
            get { return _trueFontName; }
            set
            {
                if(_trueFontName != value)
                {
                    _trueFontName = value;
                }
            }
        }

        private char _trueCharacter;
        public char TrueCharacter
        {
            get { return _trueCharacter; }
            set
            {
                if(_trueCharacter != value)
                {
                    _trueCharacter = value;
                }
            }
        }

        private string _falseFontName;
        public string FalseFontName
        {
            get { return _falseFontName; }
            set
            {
                if(_falseFontName != value)
                {
                    _falseFontName = value;
                }
            }
        }

        private char _falseCharacter;
        public char FalseCharacter
        {
            get { return _falseCharacter; }
            set
            {
                if(_falseCharacter != value)
                {
                    _falseCharacter = value;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
