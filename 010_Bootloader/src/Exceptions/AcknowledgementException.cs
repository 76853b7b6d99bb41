/*
 * Exception carrying the reply code a check expected and the one the target actually sent; the
 * acknowledgement and erase checks throw it when the two differ.
 */
using System;
using global::Bootloader.WireTypes;

namespace Bootloader.Exceptions
{
    public class AcknowledgementException : Exception
    {
        private ReplyCode expectedReplyCode;
        public ReplyCode ExpectedReplyCode
        {
            get { return expectedReplyCode; }
            set { expectedReplyCode = value; }
        }

        private ReplyCode actualReplyCode;
        public ReplyCode ActualReplyCode
        {
            get { return actualReplyCode; }
            set { actualReplyCode = value; }
        }

        /// <summary>
        /// No message is passed to the base Exception, so callers read the two codes from the
        /// properties.
        /// </summary>
        public AcknowledgementException(ReplyCode expectedReplyCode, ReplyCode actualReplyCode)
        {
            this.ExpectedReplyCode = expectedReplyCode;
            this.ActualReplyCode = actualReplyCode;
        }
    }
}
