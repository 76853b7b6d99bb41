namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Answer of a set command that returns no data: only the status byte before the checksum,
    /// 0x06 when the instrument accepted the command.
    /// </summary>
    public class Acknowledgement
    {
        public const byte Ack = 0x06;

        public Acknowledgement(byte status)
        {
            Status = status;
        }

        public byte Status { get; private set; }

        public bool Accepted
        {
            get { return Status == Ack; }
        }

        public static Acknowledgement Deserialize(byte[] data, int startIndex)
        {
            return new Acknowledgement(data[data.Length - 2]);
        }
    }
}
