/*
 * Turns a cylinder view model, a cylinder model or a bare PressureScale into the result of calling
 * Scale() on its pressure unit. The checks run in that order and the first match returns. As a
 * MarkupExtension that returns itself, it can be used inline in XAML without a resource
 * declaration.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts a cylinder viewmodel or cylinder model into the PressureUnits.
    /// </summary>
    public class CylinderToPressureUnitsConverter : MarkupExtension, IValueConverter
    {
        public override object ProvideValue( IServiceProvider serviceProvider )
        {
            return this;
        }

        public object Convert( object value, System.Type targetType, object parameter, CultureInfo culture )
        {
            var cylinderViewModel = value as ITelemetryCylinderViewModel;
            if ( cylinderViewModel != null )
                return cylinderViewModel.PressureUnits.Scale( );

            var cylinderModel = value as CylinderModel;
            if ( cylinderModel != null )
                return cylinderModel.PressureUnits.Scale();

            // The `is` test is needed because an enum cannot be matched with `as`.
            if (value is PressureScale)
                return ((PressureScale)value).Scale();

            // Null and every unrecognised type give UnsetValue, so the binding falls back instead
            // of showing a wrong value.
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }
    }
}
