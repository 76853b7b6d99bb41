using System;
namespace Elronex.MessageHandling
{
    /// <summary>
    /// Exception for failures in communication.
    /// </summary>
    public class CommunicationFailureException : Exception
    {
        /// <summary>
        /// Constructor that sets the error message.
        /// </summary>
        /// <param name="format">Error message.</param>
        public CommunicationFailureException(string format)
            : base(format)
        {

        }
    }
}
