using System;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// An exception thrown when the package given cannot be used
    /// </summary>
    /// <remarks>
    /// Internal as it is thrown by almost all parsing functions, all parsing functions except FirmwareExtractor.GetPackageInformation
    /// catch this exception so that it won't be thrown past the library
    /// </remarks>
    internal class BadPackageException : Exception
    {
        public BadPackageException(string badPackage) : base(badPackage) { }

        /// <summary>
        /// Keeps the underlying parse or IO failure as the inner exception, as ReadDescription does
        /// when it wraps any error.
        /// </summary>
        public BadPackageException(string badPackage, Exception inner) : base(badPackage, inner) { }
    }
}
