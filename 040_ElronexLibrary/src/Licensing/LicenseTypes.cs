namespace Elronex.Library.Licensing
{
    /// <summary>
    /// Kind of licence a key was issued for. A licence without a validated key has no type (null).
    /// </summary>
    public enum LicenseTypes
    {
        Default,
        Full,
        Basic,
        DemoMode,
        Trial,
        LimitedDevices,
        None,
        Premium,
        Pro,
        Product,
        Serial,
        Unlimited,
        AlphaDynamicLicense
    }
}
