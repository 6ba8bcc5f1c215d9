namespace LanviTia.WpfHelpers.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Maps a bool or bool? to a Visibility; IsReversed swaps the two states and UseHidden picks
    /// Hidden over Collapsed for the "off" state.
    /// </summary>
    public class BooleanVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// By default the converter will convert true/false to Visible/Collapsed. 
        /// Setting this property to true will cause the opposite convertion.
        /// </summary>
        public bool IsReversed { get; set; }

        /// <summary>
        /// By default the converter will convert false to Collpased. 
        /// Set this to True so that, by default, False will convert to Hidden instead of Collapsed. 
        /// Setting IsReversed will cause False to convert to Visible.
        /// </summary>
        public bool UseHidden { get; set; }
        

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a bool, including null and a null bool?, is treated as false,
            // so it shows as Collapsed or Hidden unless reversed.
            bool booleanValue = false;

            if(value is bool)
            {
                booleanValue = (bool)value;
            }
            else if(value is Nullable<bool>)
            {
                Nullable<bool> nullableValue = (Nullable<bool>)value;
                booleanValue = nullableValue.HasValue ? nullableValue.Value : false;
            }

            if (IsReversed)
            {
                if(UseHidden)
                {
                    return booleanValue ? Visibility.Hidden : Visibility.Visible;
                }
                
                return booleanValue ? Visibility.Collapsed : Visibility.Visible;
            }

            if (UseHidden)
            {
                return booleanValue ? Visibility.Visible : Visibility.Hidden;
            }

            return booleanValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The inverse of Convert: Visible gives true, and Collapsed or Hidden give false, the other
        /// way round when IsReversed is set or the parameter is a boxed true.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool reverse = IsReversed;
            
            // A boxed true also turns reversal on; any other parameter leaves IsReversed in charge.
            if(parameter != null && parameter is bool && (bool)parameter)
            {
                reverse = (bool)parameter;
            }

            if(value is Visibility)
            {
                if (reverse)
                {
                    return ((Visibility)value != Visibility.Visible);
                }

                return ((Visibility)value == Visibility.Visible);
            }

            return false;
        }
    }
}
