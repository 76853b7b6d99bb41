/*
 * Disposable SLS sub-screen. A settable SendData delegate carries outgoing data, and SetData
 * receives message data.
 */
using System;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    public interface ISlsSubViewModel : IDisposable
    {
        Action<object> SendData { get; set; }
        void SetData(object messageData);
    }
}
