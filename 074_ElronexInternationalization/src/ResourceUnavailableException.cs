using System;

namespace Elronex.Internationalization
{
    /// <summary>
    /// Thrown when a localized resource (e.g. a help file) is not embedded.
    /// </summary>
    public class ResourceUnavailableException : Exception
    {
        public ResourceUnavailableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
