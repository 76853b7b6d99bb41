/*
 * Default is an alias of ToLocalNetwork with value 0, so an unset value equals both.
 */
namespace Elronex.AlphaService.Messages
{
    public enum NetworkIgnoreDirection
    {
        ToLocalNetwork,
        None,
        Default = ToLocalNetwork
    }
}
