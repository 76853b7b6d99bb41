/*
 * Holds one node Id, settable and null until assigned.
 */
namespace Elronex.AlphaService.Messages.Internal
{
    public class MessageNetworkingNodeLost
    {
        public MessageNetworkingNodeLost() { }
        public string Id { get; set; }
    }
}
