/*
 * Same shape as the lost-node message: one settable Id.
 */
namespace Elronex.AlphaService.Messages.Internal
{
    public class MessageNetworkingNodeNew
    {
        public MessageNetworkingNodeNew() { }
        public string Id { get; set; }
    }
}
