using System;

namespace Elronex.Stellar.Datalog
{
    /// <summary>
    /// A downloaded log that could not be parsed.
    /// </summary>
    public class InvalidLogException : Exception
    {
        public InvalidLogException(string message) : base(message)
        {
        }

        public InvalidLogException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
