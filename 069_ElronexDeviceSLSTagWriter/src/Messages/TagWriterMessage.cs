/*
 * Message wrapper whose Object carries the payload; the base stream Read and Write always throw
 * NotSupportedException, so they cannot be used for encoding or decoding.
 */
using System;
using System.IO;
using Elronex.Device.Base;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    public class TagWriterMessage : Message
    {
        public object Object { get; set; }

        public override void Write(Stream stream)
        {
            throw new NotSupportedException(
                "method Write not supported for TagWriter messages -> see serializer for further information");
        }

        public override void Read(Stream stream)
        {
            throw new NotSupportedException(
                "method Read not supported for TagWriter messages -> see deserializer for further information");
        }
    }
}
