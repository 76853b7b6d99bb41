namespace Elronex.Library.Licensing
{
    /// <summary>
    /// Result of writing licence data to the registry. The values double as exit codes of the
    /// elevated Register/TagWriterSelection runs, so they must stay stable.
    /// </summary>
    public enum LicensingRegistryInfoReturnCode : int
    {
        Success = 0,
        NoError = Success,
        Error_UnhandledException = 1,
        Error_SwitchError = 2,
        ObjectNotFound = 3,
        SecurityError = 4,
        FileIsGone = 5,
        UnauthorizedAccess = 6,
        FileNotFound = 7,
        ValueReadOnly = 8,
        LicenseInUse = 100,
        InvalidMachineForLicense = 101,
        LicenseStillValid = 102
    }
}
