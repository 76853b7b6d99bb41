using System;

namespace VarintEncodingBase
{
    /// <summary>
    /// Thrown when a message is used before its required fields are set.
    /// </summary>
    [Serializable]
    public class UninitializedMessageException : Exception
    {
        public UninitializedMessageException(string message) : base(message) {}
    }
}
