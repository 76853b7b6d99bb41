/*
 * Describes a blockable M1 tag writer with a Guid serial, a port name and a description. Copy
 * takes the same SLS response entry type as the SLS writer.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    using System;

    using Elronex.Serialization;
    using Elronex.AlphaService.Messages;

    public interface IM1TagWriterDevice : ITagWriterDevice, IBlockableDevice
    {
        Guid SerialId { get; set; }

        string PortName { get; set; }

        string Description { get; set; }

        void Copy(AvailableSLSTagWriterResponse.SLSTagWriterDevice sourceDevice);
    }
}
