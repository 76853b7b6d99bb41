/*
 * Exception holding the check code a reply was expected to carry and the one actually received; no
 * message or inner exception is set.
 */
namespace Bootloader.Exceptions
{
    using System;
    using WireTypes;

    public class ImageCheckException : Exception
    {
        public CheckCode ExpectedCode { get; set; }

        public CheckCode ActualCode { get; set; }

        public ImageCheckException(CheckCode expectedCode, CheckCode actualCode)
        {
            this.ExpectedCode = expectedCode;
            this.ActualCode = actualCode;
        }
    }
}
