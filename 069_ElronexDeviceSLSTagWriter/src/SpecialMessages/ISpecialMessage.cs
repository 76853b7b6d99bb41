/*
 * Contract for a multi-step exchange driven by a caller: it supplies unsent ITWN4Message requests,
 * accepts responses, and reports the expected response type, readiness, completion, progress and
 * received bytes.
 */
using System;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    internal interface ISpecialMessage
    {
        Type RequestType { get; }
        bool ErrorOccurred { get; set; }
        ITWN4Message GetFirstUnsentMessage();
        void SetResponse(object message);
        Type GetExpectedResponseType();
        object GetResponse();
        object GetProgressState();

        bool CanProcess(ITWN4Message msg);
        bool IsResponseReady();
        bool IsCompleted();
        void UpdateReceivedBytes(int bytesReceived);
    }

    public enum SpecialMessageItemState
    {
        Pending,
        Requested,
        Completed,
    }
}
