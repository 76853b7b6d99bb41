/*
 * Exception type that only passes its message string to Exception.
 */
using System;

namespace Elronex.MessageHandling
{
    public class CommunicationFailureException : Exception
    {
        public CommunicationFailureException(string format)
            : base(format)
        {
        }
    }
}
