/*
 * Extends the pressure event value with a PressureUnits property, which holds the PressureScale
 * that its pressure readings are given in.
 */
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using static Elronex.Device.AlphaBase.Messages.IcmStatus;
using Elronex.Library;
using Elronex.Library.Measures;
using System.Xml.Serialization;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles
{
    public class PressureValuesWithUnits : PressureEventValue
    {
        public PressureScale PressureUnits { get; set; }
    };
}
