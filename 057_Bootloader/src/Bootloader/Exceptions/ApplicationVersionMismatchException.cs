/*
 * Exception carrying the expected and actual application versions when they disagree; DoBootload
 * turns it into ApplicationVersionMismatch without logging either value. No message is passed to
 * the base Exception, so Message is the default text.
 */
using System;
using System.Runtime.Serialization;
using Bootloader.WireTypes;

namespace Bootloader.Exceptions
{
    public class ApplicationVersionMismatchException : Exception, ISerializable
    {
        public ApplicationVersion ExpectedApplicationVersion { get; set; }
        public ApplicationVersion ActualApplicationVersion { get; set; }
        
        public ApplicationVersionMismatchException(ApplicationVersion expectedApplicationVersion, ApplicationVersion actualApplicationVersion)
        {
            ExpectedApplicationVersion = expectedApplicationVersion;
            ActualApplicationVersion = actualApplicationVersion;
        }
    }
}
