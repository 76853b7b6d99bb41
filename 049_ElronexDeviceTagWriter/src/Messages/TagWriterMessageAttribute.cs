/*
 * Abstract base attribute for message classes, and it can be applied only to classes.
 */
using System;

namespace Elronex.Device.TagWriter.Messages
{
    [AttributeUsage(AttributeTargets.Class)]
    abstract class TagWriterMessageAttribute : Attribute
    {
    }
}
