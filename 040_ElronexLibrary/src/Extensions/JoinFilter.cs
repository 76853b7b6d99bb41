/*
 * Join filter choices; NullOrWhiteSpace is an alias with NullAndWhiteSpace's value.
 */
namespace Elronex.Library.Extensions
{
    public enum JoinFilter
    {
        NullAndEmpty,
        NullAndWhiteSpace,
        NullOrWhiteSpace = NullAndWhiteSpace
    }
}
