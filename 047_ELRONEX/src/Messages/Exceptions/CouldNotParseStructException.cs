/*
 * Thrown when input cannot be turned into a struct message.
 */
using System;

namespace Messages.Exceptions
{
    [Serializable]
    public class CouldNotParseStructException : Exception
    {
        public CouldNotParseStructException(string message)
            : base(message)
        {
        }
    }
}
