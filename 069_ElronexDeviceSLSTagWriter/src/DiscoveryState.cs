/*
 * Kinds of discovery change; Added is an alias of New, so both share value 0 and compare equal.
 */
namespace Elronex.Device.SLS.TagWriter
{
    public enum DiscoveryState
    {
        New,
        Removed,
        Added = New,
    }
}
