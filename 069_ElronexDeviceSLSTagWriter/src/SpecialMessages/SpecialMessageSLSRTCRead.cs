/*
 * Maps an SLS real-time-clock read request to its response type, relying entirely on
 * SpecialMessageSLSBase behaviour.
 */
using Elronex.Device.SLS.TagWriter.Messages;
namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(SLSRTCReadRequest), Response = typeof(SLSRTCReadResponse))]
    internal class SpecialMessageSLSRTCRead : SpecialMessageSLSBase
    {
        public SpecialMessageSLSRTCRead(ITWN4Message message) : base(message)
        {
        }
    }
}
