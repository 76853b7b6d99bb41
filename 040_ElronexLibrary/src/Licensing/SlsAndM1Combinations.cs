namespace Elronex.Library.Licensing
{
    /// <summary>
    /// Which of the two families served by the SLS/M1 tag writer a licence covers.
    /// </summary>
    public enum SlsAndM1Combinations
    {
        None,
        SlsOnly,
        M1Only,
        Both
    }
}
