/*
 * Extends the device bus with an Initialize step that takes the device and port name.
 */
using Elronex.Device.Contracts;

namespace Elronex.Device.SLS.TagWriter
{
    public interface ITagWriterServiceBus : ITagWriterDeviceServiceBus 
    {
        void Initialize(IDevice device, string portName);
    }
}
