namespace Lib.TagManager
{
    /// <summary>
    /// Interface to allow for converting various data types to a particular message type
    /// </summary>
    public interface IConvertable<T>
    {
        /// <summary>
        /// The write tasks treat a null or default result as bad data.
        /// </summary>
        T ToProto();
    }
}
