namespace LanviTia.WpfHelpers.Converters
{
    using LanviTia.CommonData.Helpers;

    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Shows enum members by their display strings: the DisplayString attribute (its resource key
    /// looked up in the enum assembly's Properties.Resources), else the member name; members
    /// marked DisplayExclusion show as an empty string. ConvertBack maps a display string back to
    /// its member.
    /// </summary>
    public class EnumDisplayer : IValueConverter
    {
        #region Fields

        private readonly EnumToString _enumToString = new EnumToString();

        #endregion

        #region Constructors

        public EnumDisplayer()
        {
        }

        public EnumDisplayer(Type type)
        {
            Type = type;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The enum type whose members ConvertBack looks through.
        /// </summary>
        public Type Type { get; set; }

        #endregion

        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            return _enumToString.GetString(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Type == null || value is not string displayString)
            {
                return null;
            }

            foreach (var member in Enum.GetValues(Type))
            {
                if (_enumToString.GetString(member) == displayString)
                {
                    return member;
                }
            }

            return null;
        }

        #endregion
    }
}
