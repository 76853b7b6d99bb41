/*
 * Wraps a new SerialPort for the named port in a TagWriterDevice, whose constructor sets the
 * port's settings.
 */
using System.IO.Ports;

namespace Elronex.Device.SLS.TagWriter
{
    public class TagWriterDeviceFactory : ITagWriterDeviceFactory
    {
        public ITagWriterDevice GetDevice(string comPort)
        {
            return new TagWriterDevice(new SerialPort(comPort));
        }
    }
}
