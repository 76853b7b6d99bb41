/*
 * Serializable exception whose only constructor forwards its message to System.Exception.
 */
using System;

namespace Messages.Exceptions
{
    [Serializable]
    public class CouldNotParseStructException : System.Exception
    {
        public CouldNotParseStructException(string message) : base(message)
        {

        }
    }
}
