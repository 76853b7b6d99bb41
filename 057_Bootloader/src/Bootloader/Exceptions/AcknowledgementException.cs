/*
 * Exception carrying the expected and actual reply codes of a rejected command; DoBootload logs
 * the actual reply's acknowledgement and echo bytes and reports FailedWhileProgramming.
 */
using System;
using System.Runtime.Serialization;
using Bootloader.WireTypes;

namespace Bootloader.Exceptions
{
    public class AcknowledgementException : Exception, ISerializable
    {
        public ReplyCode ExpectedReplyCode { get; set; }
        public ReplyCode ActualReplyCode { get; set; }

        public AcknowledgementException(ReplyCode expectedReplyCode, ReplyCode actualReplyCode)
        {
            ExpectedReplyCode = expectedReplyCode;
            ActualReplyCode = actualReplyCode;
        }
    }
}
