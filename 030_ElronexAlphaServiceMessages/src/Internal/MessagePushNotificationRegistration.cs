/*
 * Pairs a register or unregister action with a token, both set only by the constructor; the token
 * is stored as given, even when null.
 */
namespace Elronex.AlphaService.Messages.Internal
{
    public class MessagePushNotificationRegistration
    {
        public MessagePushNotificationRegistration(MessagePushNotificationRegistrationAction action, string token)
        {
            Action = action;
            Token = token;
        }

        public MessagePushNotificationRegistrationAction Action { get; private set; }

        public string Token { get; private set; }
    }
}
