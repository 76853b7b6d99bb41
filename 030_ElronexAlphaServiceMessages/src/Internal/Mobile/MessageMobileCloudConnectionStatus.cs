/*
 * Wraps one CloudConnectionState that is fixed at construction. The Connected and Disconnected
 * properties build a new instance on every read, so two reads share a State but are different
 * objects.
 */
namespace Elronex.AlphaService.Messages.Internal.Mobile
{
    public class MessageMobileCloudConnectionStatus
    {
        public MessageMobileCloudConnectionStatus(CloudConnectionState state)
        {
            State = state;
        }
        
        public static MessageMobileCloudConnectionStatus Connected => new MessageMobileCloudConnectionStatus(CloudConnectionState.Connected);
        
        public static MessageMobileCloudConnectionStatus Disconnected => new MessageMobileCloudConnectionStatus(CloudConnectionState.Disconnected);
        
        public CloudConnectionState State { get; private set; }
    }
}
