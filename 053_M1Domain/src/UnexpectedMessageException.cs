namespace M1.Domain
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The serialising constructor is not defined here, so deserialising this exception will not
    /// rebuild it. LinkMessage must itself be serialisable for GetObjectData to succeed.
    /// </summary>
    [Serializable]
    public class UnexpectedMessageException : Exception
    {
        /// <summary>
        /// Carries the reply whose type matched neither RESULT nor the requested type, so callers
        /// can inspect it.
        /// </summary>
        public UnexpectedMessageException(LinkMessage reply)
        {
            this.LinkMessage = reply;
        }

        public LinkMessage LinkMessage { get; }

        /// <summary>
        /// Sets the <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">
        ///     The <paramref name="info" /> parameter is a null
        ///     reference (Nothing in Visual Basic).
        /// </exception>
        /// <exception cref="T:System.Security.SecurityException">
        ///     The caller does not have the required permission.
        /// </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("LinkMessage", LinkMessage);
        }
    }
}
