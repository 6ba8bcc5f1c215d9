namespace LanviTia.WpfHelpers.Converters
{
    using LanviTia.WpfHelpers.Helpers;
    
    using System;
    using System.Globalization;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Binds one enum member, given as the parameter, to a radio or check control; for [Flags]
    /// enums a check adds or removes that bit from the value last seen by Convert.
    /// </summary>
    public class EnumBooleanConverter : IValueConverter
    {
        // NOTES:
        // Setting the Value of a DependancyPropert to several null types:
        // .Net provides 3 options: NULL, DependencyProperty.UnsetValue and Binding.DoNothing.
        //
        //      http://msdn.microsoft.com/en-us/library/system.windows.data.binding.donothing.aspx
        //      DoNothing:
        //          Represents the value of setting a source value and a target value to null. 
        //          This means that the target value will continue to retain its current value. 
        //          If you assign DoNothing to a target value, nothing will be changed.
        //      http://msdn.microsoft.com/en-us/library/ms599560.aspx
        //      Binding.UnsetValue: Usually returned by a function that takes a user-defined delegate 
        //          such as TypeDescriptor or BooleanConverter to indicate that the value is not set.
        //
        //      NULL: 
        //      When a NULL value is passed to the DependencyObject.set method the value is not interpreted as:
        //          'do not set this DependencyProperty' but as 'clear locally this DependencyProperty'.

        #region Fields

        private Enum Target;

        #endregion

        #region DataBindings

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Caches the current value so ConvertBack can combine the toggled flag with it; one
            // converter instance shared by bindings on different values would mix them up.
            Target = (Enum)value;

            if (value is Enum flags && parameter is Enum flag && flags.GetType() == flag.GetType()
                && flag.GetType().IsDefined(typeof(FlagsAttribute), false)
                && !flag.Equals(Enum.ToObject(flag.GetType(), 0)))
                return flags.HasFlag(flag);

            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // parameter must be non-null here, or GetType throws.
            if (parameter.GetType().IsEnum)
            {
                object[] flagAttributes = (parameter as Enum).GetType().GetCustomAttributes(typeof(FlagsAttribute), false);
                if (flagAttributes != null && flagAttributes.Length > 0)
                {
                    // Unchecking clears the parameter's bits from the cached value, checking sets
                    // them; the result is rebuilt as targetType so the source receives its own
                    // enum type.
                    if (value.Equals(false))
                    {
                        //remove flag
                        var result = Target.Remove(parameter);
                        return Enum.ToObject(targetType, result);
                    }
                    else
                    {
                        //add Flag
                        var result = Target.Add(parameter);
                        return Enum.ToObject(targetType, result);
                    }

                }

                //used with DependancyProperty
                if (value.Equals(false))
                {
                    return DependencyProperty.UnsetValue;
                }
                return parameter;
            }

            // A non-enum parameter leaves the source unchanged.
            return Binding.DoNothing;
        }
        #endregion

        /// <summary>
        /// Convertible values go through ChangeType; the rest use a compiled cast expression, and
        /// the wrapping invocation exception is unwrapped so callers see the real error.
        /// </summary>
        public static object Cast(object obj, Type t)
        {
            /* .net lib issue
             * 
             *  -   when binding to a nullable type via the ViewModel, the databound control
             *      will bind to this converter. Any changes in the UI will change the ViewModel
             *      and call ConvertBack.  The parameter is an Enum, t (type) is Nullable<Enum>.
             *      (System.Enum is a class, but it's the root class for all enums)
             *      However the t is Nullable<Enum>, not the specific underlying Enum type
             */

            if (obj is IConvertible) return System.Convert.ChangeType(obj, Nullable.GetUnderlyingType(t) ?? t);
            try
            {
                var p = System.Linq.Expressions.Expression.Parameter(typeof(object));
                return System.Linq.Expressions.Expression.Lambda(System.Linq.Expressions.Expression.Convert(p, t), p).Compile().DynamicInvoke(obj);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }   
        }
    }
}
