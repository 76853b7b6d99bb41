/*
 * Declares byte-array and stream output for messages, each in plain and address-delimited form.
 */
namespace VarintEncodingBase
{
    public interface IMessage
    {
        byte[] GetBytes();
        byte[] GetBytesDelimited(int address);
        void WriteTo(System.IO.Stream output);
        void WriteDelimitedTo(System.IO.Stream output, int address);
    }
}
