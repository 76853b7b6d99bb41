using System.Collections.Generic;

namespace RecordBase
{
    /// <summary>
    /// Reads the records of a firmware file.
    /// </summary>
    public interface IRecordReader
    {
        List<byte> AllLines();
    }

    /// <summary>
    /// Marks a stream that writes encrypted records.
    /// </summary>
    public interface IRecordStream
    {
    }

    /// <summary>
    /// Marks the helpers of one record format.
    /// </summary>
    public interface IRecordUtilities
    {
    }
}
