/*
 * Creates a tag writer device for the given COM port name.
 */
namespace Elronex.Device.SLS.TagWriter
{
    public interface ITagWriterDeviceFactory
    {
        ITagWriterDevice GetDevice(string comPort);
    }
}
