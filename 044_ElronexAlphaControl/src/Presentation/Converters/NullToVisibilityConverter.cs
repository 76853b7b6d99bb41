/*
 * Maps "emptiness" to a Visibility value. Null, an object whose Count property is zero, an empty
 * string and false all give the Null property. Everything else gives NotNull. The defaults show
 * the element when the value is empty and hide it otherwise, so a view that should show content
 * only when it is present has to swap the two properties.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Elronex.AlphaControl.Presentation.Converters
{
    public class NullToVisibilityConverter : MarkupExtension, IValueConverter
    {
        #region Construction
        public NullToVisibilityConverter( )
        {
            Null = Visibility.Visible;
            // Hidden keeps the element's layout space, unlike Collapsed.
            NotNull = Visibility.Hidden;
        }
        #endregion

        #region Properties
        public Visibility Null
        {
            get;
            set;
        }

        public Visibility NotNull
        {
            get;
            set;
        }
        #endregion

        #region MarkupExtension - Overrides
        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }
        #endregion

        #region IValueConverter - Implementations
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            if ( value == null )
                return Null;

            // The Count property is found by reflection, so any collection or other object with a
            // public Count property qualifies. The value is unboxed to int.
            var countProperty = value.GetType( ).GetProperty( "Count" );

            if ( countProperty != null )
                return( ( int )countProperty.GetValue( value, null ) == 0 ) ? Null : NotNull;

            // Strings have no Count property, so they reach this check.
            if ( value is string )
                return ( string.IsNullOrEmpty( ( string )value ) ) ? Null : NotNull;

            if ( value is bool )
                return ( bool )value ? NotNull : Null;

            // Any other non-null object, for example a number, counts as present.
            return NotNull;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }
        #endregion
    }
}
