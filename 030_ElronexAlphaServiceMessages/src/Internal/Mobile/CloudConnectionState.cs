/*
 * Two states; Connected is 0 and is therefore the default value.
 */
namespace Elronex.AlphaService.Messages.Internal.Mobile
{
    public enum CloudConnectionState
    {
        Connected,
        Disconnected
    }
}
