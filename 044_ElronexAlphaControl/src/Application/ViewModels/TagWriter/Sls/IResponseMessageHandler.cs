/*
 * Pairs a response message Type with a Process method that receives the message as object.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    internal interface IResponseMessageHandler
    {
        Type ResponseMessageType { get; }
        void Process(object message);
    }
}
