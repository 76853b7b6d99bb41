/*
 * Turns a payload plus a command and an ack byte into a frame.
 */
namespace NetworkFrames
{
    public interface IIspFramer
    {
        byte[] Frame(byte[] data, byte command, byte acknowledgement);
    }
}
