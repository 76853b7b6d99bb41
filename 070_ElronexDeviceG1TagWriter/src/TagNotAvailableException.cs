/*
 * Raised when no tag is present; carries no message or inner exception.
 */
using System;

namespace Elronex.Device.G1.TagWriter
{
    public class TagNotAvailableException : Exception
    {
        public TagNotAvailableException()
        {
        }
    }
}
