/*
 * Two actions; Register is 0 and is therefore the default value.
 */
namespace Elronex.AlphaService.Messages.Internal
{
    public enum MessagePushNotificationRegistrationAction
    {
        Register,
        Unregister,
    }
}
