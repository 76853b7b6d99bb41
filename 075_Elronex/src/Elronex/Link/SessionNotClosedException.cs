/*
 * Declares an exception type with the usual Exception constructors, each passing its arguments
 * straight to the base class.
 */
using System;

namespace Elronex.Link
{
    [Serializable]
    public class SessionNotClosedException : Exception
    {
        public SessionNotClosedException() { }
        public SessionNotClosedException(string message) : base(message) { }
        public SessionNotClosedException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Rebuilds the exception from serialized data and goes with the Serializable attribute on
        /// the class.
        /// </summary>
        protected SessionNotClosedException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
