using System;

namespace MELVATIA.StellarSeries
{
    /// <summary>
    /// No instrument answered, or the one that answered is not the one a dialog was opened for.
    /// </summary>
    public class ConnectionFailedException : Exception
    {
        public ConnectionFailedException()
        {
        }

        public ConnectionFailedException(string message) : base(message)
        {
        }
    }
}
