/*
 * Handles one response message type, named by ResponseMessageType, in Process.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
    internal interface IResponseMessageHandler
    {
        Type ResponseMessageType { get; }

        void Process(object message);
    }
}
