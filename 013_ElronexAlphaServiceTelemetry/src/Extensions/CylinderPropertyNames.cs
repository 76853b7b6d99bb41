/*
 * Cylinder pressure property names: each instance getter returns its own member name as a string,
 * such as "DeltaPressure" from DeltaPressure.
 */
namespace Elronex.AlphaService.Telemetry.Extensions
{
    public class CylinderPropertyNames
    {
        public string StartPressure { get { return "StartPressure"; } }
        public string MaxPressure { get { return "MaxPressure"; } }
        public string AlarmPressure { get { return "AlarmPressure"; } }
        public string CurrentPressure { get { return "CurrentPressure"; } }
        public string DeltaPressure { get { return "DeltaPressure"; } }
    }
}
