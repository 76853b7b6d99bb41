namespace ApplicationLayer
{
    /// <summary>
    /// The step a protocol template is running.
    /// </summary>
    public enum Status
    {
        Idle,
        Waking,
        VersionCheck,
        Erasing,
        Programming,
        Verifying,
        Ending,
        Cancelled
    }
}
