namespace Elronex.AlphaControl.Application
{
    /// <summary>
    /// The pressure bands GroupDescriptionTelemetryPressure sorts tiles into, top band first.
    /// </summary>
    public enum GroupDescriptionTelemetryPressureType
    {
        Good,
        Medium,
        Bad,
    }
}
