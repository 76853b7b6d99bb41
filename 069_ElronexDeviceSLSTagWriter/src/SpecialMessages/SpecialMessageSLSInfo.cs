/*
 * Turns an SLS info request into an SLSInfoResponse on top of the base class's exchange, reporting
 * result false whenever the final fast read failed or the base produced no SLSInfoResponse.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using System.Linq;
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(SLSInfoRequest), Response = typeof(SLSInfoResponse))]
    internal class SpecialMessageSLSInfo: SpecialMessageSLSBase
    {
        public SpecialMessageSLSInfo(ITWN4Message message) : base(message)
        {
        }
        public override object GetResponse()
        {
            if (!IsCompleted())
            {
                return null;
            }

            // Only the last item's response is checked; Last throws on an empty list, so at least
            // one item must be registered.
            var fastReadResponse = SpecialMessages.Last().ResponseMessage as NTAGFastReadResponse;
            object response = null;
            if ((fastReadResponse != null) && fastReadResponse.result && fastReadResponse.data != null)
            {
                response = base.GetResponse();
            }

            if (!(response is SLSInfoResponse))
            {
                return new SLSInfoResponse
                {
                    result = false
                };
            }
            return response;
        }
    }
}
