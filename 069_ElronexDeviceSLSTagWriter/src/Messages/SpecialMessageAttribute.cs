/*
 * Class attribute pairing a request type with its response type.
 */
using System;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [AttributeUsage(AttributeTargets.Class)]
    internal class SpecialMessageAttribute : Attribute
    {
        public Type Request { get; set; }

        public Type Response { get; set; }
    }
}
