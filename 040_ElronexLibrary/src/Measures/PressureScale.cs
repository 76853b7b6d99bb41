namespace Elronex.Library.Measures
{
    /// <summary>
    /// Stored by name (case-insensitive), so the lower-case aliases parse to the same scale.
    /// </summary>
    public enum PressureScale
    {
        Bar,
        Psi,
        MPa,
        Pascal,
        bar = Bar,
        psi = Psi,
        AirPressureGauge = Bar
    }
}
