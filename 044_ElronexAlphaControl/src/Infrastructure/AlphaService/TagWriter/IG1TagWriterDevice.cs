/*
 * Describes a blockable G1 tag writer with a Guid and a tag type; Copy takes an
 * AvailableG1TagWriterResponse device entry.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    using System;

    using Elronex.Serialization;
    using Elronex.AlphaService.Messages;

    public interface IG1TagWriterDevice : ITagWriterDevice, IBlockableDevice
    {
        Guid Id { get; set; }

        AvailableG1TagWriterResponse.G1TagWriterDevice.TagType TagType { get; set; }

        void Copy(AvailableG1TagWriterResponse.G1TagWriterDevice sourceDevice);
    }
}
