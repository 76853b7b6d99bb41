using System;

namespace Elronex.AlphaControl.Domain.Licensing
{
    /// <summary>
    /// Values double as process exit codes for elevated registration, so they must stay stable.
    /// </summary>
    public enum LicensingRegistryInfoReturnCode : int
    {
        Succeeded = 0,
        Exception = 1,
        InvalidParameters = 2,
        ArgumentNullException = 3,
        SecurityException = 4,
        ObjectDisposedException = 5,
        UnauthorizedAccessException = 6,
        IOException = 7,
        NullReferenceException = 8,
        SerialAlreadyInUseByOtherComputer = 100
    };
}
