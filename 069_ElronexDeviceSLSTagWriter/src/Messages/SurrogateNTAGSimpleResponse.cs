/*
 * Unlike the other response surrogates, this one skips no leading byte: the first byte itself must
 * equal 1 for result to be true.
 */
using System.IO;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [TWN4MessageAttribute()]
    internal class SurrogateNTAGSimpleResponse : TWN4MessageSurrogate<NTAGSimpleResponse>
    {
        public override void WriteToStream(NTAGSimpleResponse messageData, Stream stream)
        {            
        }

        public override void ReadFromStream(NTAGSimpleResponse messageData, Stream stream)
        {            
            messageData.result = stream.ReadByte() == 1;
        }
    }
}
