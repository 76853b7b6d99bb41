/*
 * Marks a surrogate class with one byte value; SLSSurrogateDictionary registers only classes that
 * carry this attribute.
 */
using System;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [AttributeUsage(AttributeTargets.Class)]
    internal class SLSMessageAttribute : TagWriterMessageAttribute
    {
        public SLSMessageAttribute(byte value)
        {
            ByteValue = value;
        }

        public byte ByteValue { get; set; }
    }
}
