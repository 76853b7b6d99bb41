/*
 * Exception carrying the expected and actual target versions when the device does not match;
 * DoBootload maps it to TargetVersionMismatch and discards both values.
 */
using System;
using System.Runtime.Serialization;
using Bootloader.WireTypes;

namespace Bootloader.Exceptions
{
    public class TargetVersionMismatchException : Exception, ISerializable
    {
        public TargetVersion ExpectedTargetVersion { get; set; }
        public TargetVersion ActualTargetVersion { get; set; }

        public TargetVersionMismatchException(TargetVersion expectedTargetVersion, TargetVersion actualTargetVersion)
        {
            ExpectedTargetVersion = expectedTargetVersion;
            ActualTargetVersion = actualTargetVersion;
        }
    }
}
