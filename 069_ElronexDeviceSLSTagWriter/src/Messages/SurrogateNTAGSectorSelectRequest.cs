/*
 * Writes the sector number as a single byte; SpecialMessageSLSBase selects sectors 3 and 0 with
 * it. Reading is a no-op.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute(0x20, 0x07)]
    internal class SurrogateNTAGSectorSelectRequest : TWN4MessageSurrogate<NTAGSectorSelect>
    {
        public override void WriteToStream(NTAGSectorSelect messageData, Stream stream)
        {
            stream.WriteByte((byte)messageData.sector);
        }

        public override void ReadFromStream(NTAGSectorSelect messageData, Stream stream)
        {            
        }
    }
}
