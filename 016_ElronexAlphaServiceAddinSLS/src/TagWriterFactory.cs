/*
 * Makes the service build this addin's TagWriter and a TagWriterDeviceServiceBus that receives
 * this factory.
 */
using Elronex.Device.Contracts;
using Elronex.Device.SLS.TagWriter;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Addin.SLS
{
    public class TagWriterFactory : Device.SLS.TagWriter.TagWriterFactory, ITagWriterFactory
    {
        /// <summary>
        /// The new modifier hides the base methods, so a call made through a reference typed as the
        /// base factory class still reaches the base version.
        /// </summary>
        public new ITagWriter Create(string portName, string versionString, IDevice device)
        {
            return new TagWriter(portName, versionString, device);
        }

        public new IServiceBus CreateDeviceServiceBus(string portName, IDevice device)
        {
            return new TagWriterDeviceServiceBus(portName, device, this);
        }
    }
}
