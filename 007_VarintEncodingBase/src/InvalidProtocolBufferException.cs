/*
 * Message-only exception; UnknownFields throws it when a tag carries an unsupported wire type.
 */
using System;

namespace VarintEncodingBase
{
    [Serializable]
    public class InvalidProtocolBufferException : Exception
    {
        public InvalidProtocolBufferException(string message) : base(message) {}
    }
}
