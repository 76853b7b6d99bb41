/*
 * Adapts a varint-encoded message of type T to a tag message; the MessageType is whatever the
 * caller supplies, and Bytes builds a new list from GetBytes on every read.
 */
using System.Collections.Generic;
using ELRONEX;
using VarintEncodingBase;
using Message = VarintEncodingBase.Message;

namespace Tag.Domain.TagMessages
{
    public class VarintMessage<T> : ITagMessage where T : Message
    {
        private readonly T mMessage;

        public T Data { get { return mMessage; }}

        #region Implementation of ITagMessage

        public List<byte> Bytes { get { return new List<byte>(mMessage.GetBytes()); } }

        public MessageType MessageType { get; private set; }
        #endregion
    
        public VarintMessage(T message, MessageType messageType)
        {
            mMessage = message;
            MessageType = messageType;
        }
    }
}
