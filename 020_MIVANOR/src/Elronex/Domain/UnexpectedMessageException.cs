/*
 * Thrown when a reply has neither the expected type nor the simple-result type. It carries the
 * offending message and adds it to the serialization data under the key "LinkMessage".
 */
using System;
using System.Runtime.Serialization;

namespace Elronex.Domain
{    
    [Serializable]
    public class UnexpectedMessageException : Exception
    {
        public UnexpectedMessageException(LinkMessage reply)
        {
            LinkMessage = reply;
        }

        public LinkMessage LinkMessage { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("LinkMessage", LinkMessage);
        }
    }
}
