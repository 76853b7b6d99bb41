/*
 * Abstract class-level base attribute that TWN4MessageAttribute derives from.
 */
using System;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [AttributeUsage(AttributeTargets.Class)]
    internal abstract class TagWriterMessageAttribute : Attribute
    {
    }
}
