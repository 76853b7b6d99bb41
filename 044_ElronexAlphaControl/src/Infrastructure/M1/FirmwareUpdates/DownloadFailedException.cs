/*
 * Public exception wrapping any failure while copying files out of a package.
 */
namespace Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates
{
    using System;

    public class DownloadFailedException : Exception
    {
        public DownloadFailedException(string message, Exception exception) : base(message, exception)
        {
        }
    }
}
