/*
 * Defines progress states for special message items, where NotRequested is the same value as
 * Pending. Also defines the contract a special message exposes to hand out unsent messages, take
 * received responses and report whether it is complete.
 */
using Elronex.Device.TagWriter.Messages;
using System;

namespace Elronex.Device.TagWriter.SpecialMessages
{
    public enum SpecialMessageItemState { Pending, Requested, Completed, NotRequested = Pending }

    internal interface ISpecialMessage
    {
        Type RequestType { get; }
        bool ErrorOccurred { get; set; }

        ITagWriterMessage GetFirstUnsentMessage();

        void SetResponse(object message);

        object GetResponse();

        bool IsResponseReady();

        bool IsCompleted();

        void UpdateReceivedBytes(int bytesReceived);
    }
}
