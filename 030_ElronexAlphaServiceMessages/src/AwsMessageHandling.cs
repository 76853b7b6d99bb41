/*
 * Four handling modes; Generic is 0, the default value.
 */
namespace Elronex.AlphaService.Messages
{
    public enum AwsMessageHandling
    {
        Generic,
        Specialized,
        OnLocalControllerMessages,
        Routed
    }
}
