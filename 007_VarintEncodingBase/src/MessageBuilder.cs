/*
 * Subclasses implement Parse to build a T from a CodedInputStream; assembly-internal callers reach
 * it through ParseFrom.
 */
namespace VarintEncodingBase
{
    public abstract class MessageBuilder<T> where T : IMessage
    {
        protected MessageBuilder()
        {
        }

        protected abstract T Parse(CodedInputStream input);

        internal T ParseFrom(CodedInputStream input)
        {
            return Parse(input);
        }
    }
}
