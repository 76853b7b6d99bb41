/*
 * Exception type with the three standard constructors, so callers can catch it apart from other
 * exceptions.
 */
using System;

namespace Tag.MultiIsoInterface.Exceptions
{
    public class CommunicationException : Exception
    {
        public CommunicationException()
        {
        }

        public CommunicationException(string message)
            : base(message)
        {
        }

        public CommunicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
