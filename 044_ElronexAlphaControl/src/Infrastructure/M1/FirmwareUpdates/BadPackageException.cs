/*
 * Exception, visible only inside this assembly, raised when a firmware package's XML cannot be
 * read.
 */
namespace Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates
{
    using System;

    class BadPackageException : Exception
    {
        public BadPackageException(string badPackage) : base(badPackage)
        {
        }

        public BadPackageException(string badPackage, Exception inner) : base(badPackage, inner)
        {
        }
    }
}
