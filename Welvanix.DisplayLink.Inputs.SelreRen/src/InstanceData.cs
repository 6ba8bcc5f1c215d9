/*
 * Describes a sport with a prefix, a display name and its localized variants, an icon, and
 * collections of GUI and data items, and converts it to and from an XML element. ToXml writes a
 * Sport element with a Prefix attribute and Name, Icon, GuiItems and DataItems children, and hands
 * each item to its own ToXml. LoadFromXml reads the same layout back through GuiItem.LoadFromXml
 * and DataItem.LoadFromXml. The icon is stored as Base64 text of the bitmap's encoded bytes.
 * Because setting Name also updates the en-US entry of LocalizedNames, a loaded sport gets that
 * entry from the Name element.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System;

namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    public enum GuiItemType 
    { 
        TextIem,
        BooleanItem
    }

    public enum DataItemType 
    {
        DigitDataItem,
        TimeDataItem,
        DecimalBooleanItem,
        SegmentBooleanItem,
        ScoreDataItem,
        SetScoreDataItem,
        DynamicGraphicItem,
        PackedDigitDataItem,
        PackedDigitGlyphItem
    }

    public class Sport
    {
        public Sport()
        {
            _localizedNames = new ObservableDictionary<string, string>();
            _guiItems       = new NotifyingObservableCollection<GuiItem>();
            _dataItems      = new NotifyingObservableCollection<DataItem>();
        }

        private string _prefix;
        public string Prefix 
        {   get { return _prefix; }
            set
            {
                if (_prefix != value)
                {
                    _prefix = value;
                }
            }
        }

        private Bitmap _icon;
        public Bitmap Icon 
        {   get { return _icon; }
            set
            {
                if (_icon != value)
                {
                    _icon = value;
                }
            }
        }

        private string _name;
        public string Name 
        {   get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;

                    string s;

                    // Removing any existing en-US entry before adding leaves exactly one, holding
                    // the new name. The entry goes into whichever dictionary LocalizedNames holds
                    // at that moment, so replacing the dictionary afterwards loses it.
                    if ( _localizedNames.TryGetValue("en-US", out s) )
                    {
                        _localizedNames.Remove("en-US");
                    }

                    _localizedNames.Add("en-US", _name);
                }
            }
        }


        private ObservableDictionary<string, string> _localizedNames;
        public ObservableDictionary<string, string> LocalizedNames 
        {   get { return _localizedNames; }
            set
            {
                if (_localizedNames != value)
                {
                    _localizedNames = value;
                }
            }
        }

        private NotifyingObservableCollection<GuiItem> _guiItems;
        public NotifyingObservableCollection<GuiItem> GuiItems 
        {   get { return _guiItems; }
            set
            {
               if (_guiItems != value)
               {
                  _guiItems = value;
               }

            }
        }

        private NotifyingObservableCollection<DataItem> _dataItems;
        public NotifyingObservableCollection<DataItem> DataItems 
        {   get { return _dataItems; }
            set
            {
               if (_dataItems != value)
               {
                  _dataItems = value;
               }

            }
        }

        public XElement ToXml()
        {
             // Prefix is written as an attribute and the other members as child elements, the
             // layout that LoadFromXml reads.
             XElement sport = new XElement("Sport", new XAttribute("Prefix", Prefix));
                       sport.Add(new XElement("Name", Name));
                       sport.Add(new XElement("Icon", ImageToBase64(Icon)));


             XElement guiItems	 = new XElement("GuiItems");
             foreach (var guiItem in GuiItems)
             {
                guiItems.Add(guiItem.ToXml());
             }
             sport.Add(guiItems);

             XElement dataItems  = new XElement("DataItems");
             foreach (var dataItem in DataItems)
             {
                dataItems.Add(dataItem.ToXml());
             }
             sport.Add(dataItems);

            return sport;
        }

        public static Sport LoadFromXml(XElement xSport)
        {
             Sport sport = new Sport();
                   // The Prefix attribute and the Name and Icon elements must all be present,
                   // because .Value is read on each lookup result without a null check. Assigning
                   // Name here also fills the en-US localized name.
                   sport.Prefix = xSport.Attribute("Prefix").Value;
                   sport.Name   = xSport.Element("Name").Value;
            string imgB64       = xSport.Element("Icon").Value;

            // An empty Icon element leaves Icon null instead of attempting to decode it.
            if (string.IsNullOrEmpty(imgB64) == false)
            {
                sport.Icon = Base64ToImage(imgB64);
            }

            // Descendants matches GuiItems elements at any depth, and each of their child elements
            // is parsed. Children for which GuiItem.LoadFromXml returns null are skipped.
            foreach (var ele in from x in xSport.Descendants("GuiItems").Elements() select x)
            {
                GuiItem guiItem = GuiItem.LoadFromXml(ele);

                if (guiItem != null)
                {
                    sport.GuiItems.Add(guiItem);
                }
            }

            // Data items follow the same pattern, and null results from DataItem.LoadFromXml are
            // dropped.
            foreach (var ele in from x in xSport.Descendants("DataItems").Elements() select x)
            {
                DataItem dataItem = DataItem.LoadFromXml(ele);

                if (dataItem != null)
                {
                    sport.DataItems.Add(dataItem);
                }
            }

            return sport;
        }

        private static string ImageToBase64(Bitmap bmp)
        {
            // The type converter turns the bitmap into encoded image bytes. InsertLineBreaks wraps
            // the Base64 text every 76 characters, and Convert.FromBase64String reads it back
            // because it ignores white space.
            return Convert.ToBase64String(((byte[])TypeDescriptor.GetConverter(typeof(Bitmap)).ConvertTo(bmp, typeof(byte[]))), Base64FormattingOptions.InsertLineBreaks);
        }

        private static Bitmap Base64ToImage(string value)
        {
            // The MemoryStream is not disposed, since GDI+ requires a Bitmap's source stream to
            // stay open for the bitmap's lifetime.
            return new Bitmap(new MemoryStream(Convert.FromBase64String(value)));
        }

    }

}
