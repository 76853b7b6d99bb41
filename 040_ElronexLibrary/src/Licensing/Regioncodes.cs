namespace Elronex.Library.Licensing
{
    /// <summary>
    /// Region a licence key was issued for; it selects regional defaults (e.g. pressure alarms).
    /// </summary>
    public enum Regioncodes
    {
        Unknown,
        GreatBritain,
        EN_UK,
        ANSI,
        FrCa,
        FrUs
    }
}
