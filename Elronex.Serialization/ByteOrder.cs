namespace Elronex.Serialization
{
    /// <summary>
    /// Byte order of multi-byte values on the wire.
    /// </summary>
    public enum ByteOrder
    {
        LittleEndian,
        BigEndian,
        Little = LittleEndian,
    }
}
