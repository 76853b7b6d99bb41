using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Binds an enum value to a radio button group.
    /// </summary>
    public class EnumBooleanConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // An Enum parameter is compared directly with the bound value.
            if ( parameter is Enum ) 
                return value.Equals( parameter );

            // parameter is not an Enum, so, it MUST be a string otherwise we can't convert...  
            string enumString = parameter as string;
            if ( enumString == null )
                return DependencyProperty.UnsetValue;

            // is the value a defined member of its Enum?
            if ( !Enum.IsDefined( value.GetType( ), value ) )
                return DependencyProperty.UnsetValue;

            // let's work with it
            object enumValue;
            try
            {
                // Enum.Parse matches member names case-sensitively here. A misspelt parameter
                // lands in the catch.
                enumValue = Enum.Parse( value.GetType( ), enumString );
            }
            catch ( Exception )
            {
                return DependencyProperty.UnsetValue;
            }

            return enumValue.Equals( value );
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            string enumString;
            if ( parameter is Enum )
                enumString = parameter.ToString( );
            else
                enumString = parameter as string;

            if ( enumString == null )
                return DependencyProperty.UnsetValue;

            try
            {
                // Unchecking returns UnsetValue, so the source keeps the value chosen by the newly
                // checked button in the group.
                return ( bool )value
                    ? Enum.Parse( targetType, enumString )
                    : DependencyProperty.UnsetValue;
            }
            catch ( Exception )
            {
                return DependencyProperty.UnsetValue;
            }
        }
    }
}
