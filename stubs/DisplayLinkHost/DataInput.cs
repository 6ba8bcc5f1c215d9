// Stand-in for the display host's data-input contract (Welvanix.DisplayLink.Interfaces.DataInput,
// part of the host program, which is not ours): the plug-in interface, its module-name attribute and
// the template data item the plug-ins describe their codes with, and the flag event arguments.
using System;
using System.Collections.Generic;
using System.Drawing;
using Welvanix.DisplayLink.Interfaces.Inputs;
using WeifenLuo.WinFormsUI.Docking;

namespace Welvanix.DisplayLink.Interfaces.DataInput
{
    /// <summary>
    /// What the host asks of an input plug-in: the codes it serves, their values and defaults, and
    /// its option panels and windows.
    /// </summary>
    public interface IDataInput
    {
        Dictionary<string, TemplateDataItem> ItemList { get; }

        List<string> OptionPanelList { get; }

        List<string> WindowList { get; }

        string Authenticate(string hostAuth);

        TemplateDataFormat? GetDataFormat(string code);

        string GetDataItem(string code, int? source, int? index, int? repeatOffset, string options);

        Bitmap GetDataItemBMP(string code, int? source, int? index, int? repeatOffset, string options);

        string GetDataItemDefault(string code, int? source, int? index, int? repeatOffset, string options);

        string GetItemDescription(string code);

        Bitmap GetModuleIcon(string module);

        OptionPanel GetOptionPanel(string optionPanel);

        void LoadDataFromDisk();

        void SaveDataToDisk();

        void ShowWindow(string winToShow, DockPanel dockPanel);
    }

    /// <summary>
    /// The name under which the host lists a plug-in; templates name it as their source class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ModuleNameAttribute : Attribute
    {
        public ModuleNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// Carries a flag, e.g. whether an option panel holds unsaved changes.
    /// </summary>
    public class BooleanEventArgs : EventArgs
    {
        public BooleanEventArgs(bool value)
        {
            Value = value;
        }

        public bool Value { get; }
    }

    public enum TemplateDataFormat
    {
        Text,
        Checkbox,
        Number,
        Decimal,
        Dots,
        Time,
        Glyph,
        Graphic,
        ColonSeparatedNumber,
        DecimalPointNumber,
        ColonNumber,
        PlainNumber,
        StringFromCharacter,
        RawDigitsNumber
    }

    /// <summary>
    /// One code a plug-in serves: its description, default text, where its digits sit on the
    /// scoreboard and how the host formats it.
    /// </summary>
    public class TemplateDataItem
    {
        /// <param name="sport">The group the host lists the item under.</param>
        /// <param name="option">Passed on by the plug-ins; the host keeps it unread here.</param>
        public TemplateDataItem(string description, bool appendDefault, string sport, string defaultValue, bool option,
            int module, int startDigit, int digitCount, TemplateDataFormat format)
        {
            Description = description;
            AppendDefault = appendDefault;
            DefaultValue = defaultValue;
            Module = module;
            StartDigit = startDigit;
            DigitCount = digitCount;
            Format = format;
        }

        public string Description { get; }

        public bool AppendDefault { get; }

        public string DefaultValue { get; }

        public int Module { get; }

        public int StartDigit { get; }

        public int DigitCount { get; }

        public TemplateDataFormat Format { get; }

        /// <summary>
        /// Digit after which a lit decimal point is shown; -1 (no point) until a plug-in sets it.
        /// </summary>
        public int DecimalPointPosition { get; set; } = -1;

        /// <summary>
        /// Plug-in specific extras, e.g. ExtraDataOtpions.
        /// </summary>
        public object Options { get; set; }
    }

    /// <summary>
    /// Extras a plug-in attaches to a TemplateDataItem (the spelling is the host's).
    /// </summary>
    public class ExtraDataOtpions
    {
        public string PrefixText { get; set; }

        public RepeatPattern RepeatPattern { get; set; }

        public char TrueCharacter { get; set; }

        public string TrueFontName { get; set; }

        public char FalseCharacter { get; set; }

        public string FalseFontName { get; set; }

        public int? StartingSegment { get; set; }

        public bool IsScoreType { get; set; }

        public bool IsSetScoreType { get; set; }

        public bool IsPackedData { get; set; }

        public int SegmentCount { get; set; }
    }
}
