/*
 * Describes a blockable tag writer with serial id and description strings; Copy takes an
 * AvailableTagWriterResponse device entry.
 */
namespace Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter
{
    using Elronex.Serialization;
    using Elronex.AlphaService.Messages;

    public interface IAlphaTagWriterDevice : ITagWriterDevice, IBlockableDevice
    {
        string SerialId { get; set; }

        string Description { get; set; }

        void Copy(AvailableTagWriterResponse.TagWriterDevice sourceDevice);
    }
}
