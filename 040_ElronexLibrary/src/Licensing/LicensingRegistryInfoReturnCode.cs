/*
 * Defines int-backed result codes for licence registry writes, which RegisterLicense also reads
 * from a process exit code. Codes 1 to 8 each match an exception type that the registry writer
 * catches, and codes from 100 up are licence outcomes. The second group gives extra names to the
 * same values, so ToString on a shared value may return either name.
 */
using System;

namespace Elronex.Library.Licensing
{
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
        SerialAlreadyInUseByOtherComputer = 100,

        // The names alphaCONTROL's start switches and licence screen use for the same codes.
        Success = Succeeded,
        NoError = Succeeded,
        Error_UnhandledException = Exception,
        Error_SwitchError = InvalidParameters,
        ObjectNotFound = ArgumentNullException,
        SecurityError = SecurityException,
        FileIsGone = ObjectDisposedException,
        UnauthorizedAccess = UnauthorizedAccessException,
        FileNotFound = IOException,
        ValueReadOnly = NullReferenceException,
        LicenseInUse = SerialAlreadyInUseByOtherComputer,
        /// <summary>
        /// Values 101 and 102 exist only under these names.
        /// </summary>
        InvalidMachineForLicense = 101,
        LicenseStillValid = 102
    };
}
