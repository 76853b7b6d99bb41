/*
 * Exception raised when tag content cannot be parsed, carrying the ELRONEX tag type reported for
 * that content. Each constructor stores that type, and Message is replaced by one of two fixed
 * texts chosen by whether the stored type is None, while any supplied message is still passed to
 * the base class.
 */
using System;
using System.Runtime.Serialization;

namespace Tag.Domain.Exceptions
{
    public class TagContentsException : ApplicationException
    {
        public TagContentsException(ELRONEX.TagType elronexTagType)
        {
            ReportedElronexTagType = elronexTagType;
        }

        public TagContentsException(ELRONEX.TagType elronexTagType, string message) : base(message)
        {
            ReportedElronexTagType = elronexTagType;
        }

        public TagContentsException(ELRONEX.TagType elronexTagType, string message, Exception inner) : base(message, inner)
        {
            ReportedElronexTagType = elronexTagType;
        }

        public override string Message => ReportedElronexTagType == ELRONEX.TagType.None ? "Tag Type None Expected!"
            : "Tag Type - Unkown - Expected!" ;

        /// <summary>
        /// Serialization constructor. ReportedElronexTagType is not restored from the serialized data.
        /// </summary>
        protected TagContentsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// The setter is private, so the value stays as the constructor set it.
        /// </summary>
        public ELRONEX.TagType ReportedElronexTagType { get; private set; }
    }
}
