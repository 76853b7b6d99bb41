/*
 * Describes a blockable SLS tag writer with a Guid serial, a port name and a description; Copy
 * takes an AvailableSLSTagWriterResponse device entry.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    using System;

    using Elronex.Serialization;
    using Elronex.AlphaService.Messages;

    public interface ISlsTagWriterDevice : ITagWriterDevice, IBlockableDevice
    {
        Guid SerialId { get; set; }

        string PortName { get; set; }

        string Description { get; set; }

        void Copy(AvailableSLSTagWriterResponse.SLSTagWriterDevice sourceDevice);
    }
}
