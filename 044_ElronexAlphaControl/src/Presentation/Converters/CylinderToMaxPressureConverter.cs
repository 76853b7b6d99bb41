/*
 * Produces a gauge maximum: a fixed 300 bar, expressed as a truncated integer in the pressure unit
 * taken from the bound value. The unit can come from a cylinder view model, a cylinder model or a
 * bare PressureScale value. It is not a MarkupExtension, so it has to be declared as a resource
 * before XAML can use it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts the cylinder viewmodel to the Max Pressure
    /// based on the pressure units (Bar, MPa, Psi).
    /// </summary>
    public class CylinderToMaxPressureConverter : IValueConverter
    {
        /// <summary>
        /// The one ceiling value, stored in bar and re-expressed in the requested unit on each
        /// call.
        /// </summary>
        readonly Pressure MaxPressure = Pressure.FromBar(300);

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // Bar is kept when the value matches none of the three checks below, including when it
            // is null.
            var pressureScale = PressureScale.Bar;
            var cylinderViewModel = value as ITelemetryCylinderViewModel;
            if ( cylinderViewModel != null )
                pressureScale = cylinderViewModel.PressureUnits;

            var cylinderModel = value as CylinderModel;
            if ( cylinderModel != null )
                pressureScale = cylinderModel.PressureUnits;

            if (value is PressureScale)
                pressureScale = (PressureScale)value;

            switch ( pressureScale )
            {
                case PressureScale.Psi:
                    return ( int )Math.Truncate( MaxPressure.Psi );

                case PressureScale.MPa:
                    // Example: 300 bar is 30 MPa, so the result is 30; any fractional part in
                    // other units is dropped, not rounded.
                    return ( int )Math.Truncate( MaxPressure.MPa );

                case PressureScale.Pascal:
                    // In pascal the value is 30,000,000, which still fits in an int.
                    return (int)Math.Truncate(MaxPressure.Pascal);

                // Covers Bar and any other PressureScale member without a case.
                default:
                    return ( int )Math.Truncate( MaxPressure.Bar );
            }
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }
    }
}
