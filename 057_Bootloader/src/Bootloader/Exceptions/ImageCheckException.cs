/*
 * Exception carrying the expected and actual image check replies; DoBootload logs the actual
 * reply's acknowledgement and check bytes and reports FailedImageCheck.
 */
using System;
using System.Runtime.Serialization;
using Bootloader.WireTypes;

namespace Bootloader.Exceptions
{
    public class ImageCheckException : Exception, ISerializable
    {
        public CheckCode ExpectedCode { get; set; }
        public CheckCode ActualCode { get; set; }

        public ImageCheckException(CheckCode expectedCode, CheckCode actualCode)
        {
            ExpectedCode = expectedCode;
            ActualCode = actualCode;
        }
    }
}
