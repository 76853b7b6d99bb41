namespace Elronex.Link
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Exception thrown when a requested reading is not available.
    /// </summary>
    [Serializable]
    public class DataUnavailableException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataUnavailableException"/> class.
        /// </summary>
        public DataUnavailableException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataUnavailableException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        public DataUnavailableException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataUnavailableException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="inner">
        /// The inner.
        /// </param>
        public DataUnavailableException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataUnavailableException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected DataUnavailableException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
