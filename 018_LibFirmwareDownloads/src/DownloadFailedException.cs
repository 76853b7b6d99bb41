using System;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Thrown when a download of some sort fails, the inner exception contains the actual exception
    /// </summary>
    public class DownloadFailedException : Exception
    {
        /// <summary>
        /// Creates a new instance of DownloadFailedException
        /// </summary>
        /// <param name="message">A short explanation of what went wrong</param>
        /// <param name="exception">The actual exception</param>
        public DownloadFailedException(string message, Exception exception) : base(message, exception) { }
    }
}
