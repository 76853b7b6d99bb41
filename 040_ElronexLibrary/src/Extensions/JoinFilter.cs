namespace Elronex.Library.Extensions
{
    public enum JoinFilter
    {
        None,
        NullAndEmpty,
        NullAndWhiteSpace,
        NullOrWhiteSpace = NullAndWhiteSpace
    }
}
