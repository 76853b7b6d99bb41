/*
 * Wraps an ICylinder and presents its pressures in a chosen display unit. Each pressure property
 * builds a new value object on every read from the wrapped cylinder's Bar and Psi plus the model's
 * current PressureUnits, so changing PressureUnits affects only later reads. CreateCylinder goes
 * the other way, producing a new VirtualCylinder seeded from the wrapped one.
 */
using Elronex.AlphaControl.Application.ViewModels.Telemetry.Tiles;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.Device.AlphaBase.Messages;
using Elronex.Library.Measures;

namespace Elronex.AlphaControl.Domain.Models
{
    public class CylinderModel
    {
        private ICylinder _cylinder;
        public CylinderModel(ICylinder cylinder)
        {
            _cylinder = cylinder;

            // Only virtual cylinders carry a name; for any other cylinder Name stays null until it
            // is set.
            if(cylinder is IVirtualCylinder vc)
            {
                Name = vc.Name;
            }
        }

        public string Name { get; set; }
        public PressureScale PressureUnits { get; set; }
        public IPressure StartPressure
        {
            get { return new PressureValuesWithUnits { Bar = _cylinder.StartPressure.Bar, Psi = _cylinder.StartPressure.Psi, PressureUnits = this.PressureUnits }; }
        }

        public IPressure MaxPressure
        {
            get { return new PressureValuesWithUnits { Bar = _cylinder.MaxPressure.Bar, Psi = _cylinder.MaxPressure.Psi, PressureUnits = this.PressureUnits }; }
        }
        public IPressure AlarmPressure
        {
            get { return new PressureValuesWithUnits { Bar = _cylinder.AlarmPressure.Bar, Psi = _cylinder.AlarmPressure.Psi, PressureUnits = this.PressureUnits }; }
        }
        public IPressure CurrentPressure
        {
            get { return new PressureValuesWithUnits { Bar = _cylinder.CurrentPressure.Bar, Psi = _cylinder.CurrentPressure.Psi, PressureUnits = this.PressureUnits }; }
        }
        public IPressure DeltaPressure
        {
            get { return new PressureValuesWithUnits { Bar = _cylinder.DeltaPressure.Bar, Psi = _cylinder.DeltaPressure.Psi, PressureUnits = this.PressureUnits }; }
        }

        /// <summary>
        /// Each nested initializer assigns Psi on the pressure object the new VirtualCylinder
        /// already exposes rather than replacing that object; only the Psi component is carried
        /// over from the wrapped cylinder.
        /// </summary>
        public ICylinder CreateCylinder()
        {
            var cylinder = new VirtualCylinder
            {
                MaxPressure = { Psi = _cylinder.MaxPressure.Psi },
                StartPressure = { Psi = _cylinder.StartPressure.Psi },
                AlarmPressure = { Psi = _cylinder.AlarmPressure.Psi },
                CurrentPressure = { Psi = _cylinder.CurrentPressure.Psi },
                DeltaPressure = { Psi = _cylinder.DeltaPressure.Psi },
            };

            return cylinder;
        }
    }
}
