using ELRONEX.Scba.M1;

namespace Elronex.Device.M1.Bt
{
    /// <summary>
    /// The unit's log info as the download callbacks see it.
    /// </summary>
    internal class DataLogInfoWrapper : IDataLogInfo
    {
        public DataLogInfoWrapper(EventLogInfo info)
        {
            Size = info.size;
        }

        public uint Size { get; private set; }
    }

    /// <summary>
    /// One downloaded block of the event log.
    /// </summary>
    internal class DataLogDataWrapper : IDataLogData
    {
        public DataLogDataWrapper(uint blockNumber, byte[] data)
        {
            BlockNumber = blockNumber;
            Data = data;
        }

        public uint BlockNumber { get; private set; }
        public byte[] Data { get; private set; }
    }
}
