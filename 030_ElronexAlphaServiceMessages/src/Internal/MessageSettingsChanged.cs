/*
 * Carries no data; only its type distinguishes it from other messages.
 */
namespace Elronex.AlphaService.Messages.Internal
{
    public class MessageSettingsChanged
    {
    }
}
