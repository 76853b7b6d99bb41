/*
 * Converts pressure objects to a value for display. A PressureValuesWithUnits is converted from
 * its stored psi value into its own unit, and a plain IPressure is read in bar. The two forms are
 * tried in that order, the first match is returned, and anything else gives UnsetValue. Convert
 * and ConvertBack are virtual so that PressureToStringConverter can reuse this result and format
 * it as text.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Measures;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts a pressure view model into a double based on the pressure view model units.
    /// </summary>
    public class PressureToDoubleConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        public virtual object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            object convertedValue;
            var pressureWithUnits = value as PressureValuesWithUnits;
            // The unit-aware form is checked first, so an object that is both types is converted
            // in its own unit, not in bar.
            if ( TrySetValue( pressureWithUnits, out convertedValue ) )
                return convertedValue;

            var pressure = value as IPressure;
            if ( TrySetValue( pressure, out convertedValue ) )
                return convertedValue;

            return DependencyProperty.UnsetValue;
        }

        public virtual object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }

        /// <summary>
        /// Which overload runs is fixed at compile time by the argument's static type. The `as`
        /// casts in Convert pass null on a type mismatch, and null makes the overload return false.
        /// </summary>
        private bool TrySetValue( PressureValuesWithUnits pressureWithUnits, out object convertedValue )
        {
            if ( pressureWithUnits == null )
            {
                convertedValue = null;
                return false;
            }

            // Psi is the stored base value; it is re-expressed in the object's PressureUnits.
            convertedValue = Pressure.FromPsi( pressureWithUnits.Psi ).To( pressureWithUnits.PressureUnits );
            return true;
        }

        // If a pressure item without units is provided, assume Bar as a default
        private bool TrySetValue( IPressure pressure, out object convertedValue )
        {
            if ( pressure == null )
            {
                convertedValue = null;
                return false;
            }

            convertedValue = pressure.Bar;
            return true;
        }
    }
}
