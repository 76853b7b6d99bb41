/*
 * Adapts a struct message of type T to a tag message, pairing it with a caller-supplied
 * MessageType and copying its bytes into a new list on each Bytes read.
 */
using System.Collections.Generic;
using Messages.StructMessages;
using ELRONEX;

namespace Tag.Domain.TagMessages
{
    public class StructMessage<T> : ITagMessage where T : IStructMessage
    {
        private readonly T mStruct;

        public T Data{get { return mStruct; }}

        #region Implementation of ITagMessage

        public List<byte> Bytes
        {
            get { return new List<byte>(mStruct.Bytes); }
        }

        public MessageType MessageType{ get; private set;}

        #endregion

        public StructMessage(T bytes, MessageType messageType)
        {
            mStruct = bytes;
            MessageType = messageType;
        }
    }
}
