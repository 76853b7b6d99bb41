using ProtoBuf;

namespace Elronex.AlphaControl.Reports.Messages
{
    /// <summary>
    /// Designates the export format for a service report.
    /// </summary>
    [ProtoContract]
    public enum ReportExportFormat
    {
        /// <summary>
        /// These values are implicit (0 to 4) and travel as numbers in messages. Inserting or
        /// reordering members changes what the other side reads.
        /// </summary>
        [ProtoEnum]
        Pdf,
        [ProtoEnum]
        Rtf,
        [ProtoEnum]
        PngImage,
        [ProtoEnum]
        BmpImage,
        [ProtoEnum]
        JpegImage
    }
}
