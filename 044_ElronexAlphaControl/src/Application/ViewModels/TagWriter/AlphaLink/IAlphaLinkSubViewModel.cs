/*
 * SetData delivers incoming messages, and outgoing data leaves through the assignable SendData
 * delegate.
 */
using System;
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
    public interface IAlphaLinkSubViewModel : IDisposable
    {
        Action<object> SendData { get; set; }
   
        void SetData(object messageData);
    }
}
