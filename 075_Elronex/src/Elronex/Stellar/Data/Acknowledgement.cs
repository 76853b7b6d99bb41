namespace Elronex.Stellar.Data
{
    /// <summary>
    /// Answer of a set command that returns no data: only the status byte before the checksum.
    /// </summary>
    public class Acknowledgement
    {
        public Acknowledgement(AckResult status)
        {
            Status = status;
        }

        public AckResult Status { get; private set; }

        public static Acknowledgement Deserialize(byte[] data, int startIndex)
        {
            return new Acknowledgement((AckResult)data[data.Length - 2]);
        }
    }
}
