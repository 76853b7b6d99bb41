/*
 * Holds a TWN4 command prefix and a padded content length, where 0 means no padding.
 */
using System;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [AttributeUsage(AttributeTargets.Class)]
    internal class TWN4MessageAttribute : TagWriterMessageAttribute
    {
        public TWN4MessageAttribute(params byte[] value)
        {
            ByteValue = value;
            ContentLength = 0;
        }

        public byte[] ByteValue { get; set; }

        /// <summary>
        /// When positive, WriteContent pads prefix plus payload with zeros up to this total.
        /// </summary>
        public int ContentLength { get; set; }
    }
}
