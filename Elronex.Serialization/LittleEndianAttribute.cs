using System;

namespace Elronex.Serialization
{
    /// <summary>
    /// Marks a wire struct whose multi-byte fields travel least significant byte first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
    public sealed class LittleEndianAttribute : Attribute
    {
    }
}
