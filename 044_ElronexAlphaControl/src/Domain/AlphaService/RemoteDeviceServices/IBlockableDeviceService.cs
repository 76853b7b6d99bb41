/*
 * Declares a disposable service bound to one device model type derived from BlockableDeviceModel.
 * It connects to that device, reports the outcome as a TagWriterConnectResult together with an
 * exception, and sends messages whose replies come back through callbacks.
 */
namespace Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices
{
    using System;

    using Elronex.AlphaControl.Domain.Models;
    using Elronex.ServiceBus;

    public interface IBlockableDeviceService<TDevice> :
        IDisposable
        where TDevice : BlockableDeviceModel
    {
        EventHandler Disconnected { get; set; }

        TDevice Device { get; }

        void SetTimeout(int timeout);

        void Connect(
            TDevice device,
            Action<TagWriterConnectResult, Exception> completed);

        void Send<TMessage>(object message, Action<TMessage, Exception> completed)
            where TMessage : class;

        /// <summary>
        /// This untyped overload hands the reply over as object, and its callback returns a bool.
        /// </summary>
        void Send(object message, Func<object, Exception, bool> completed);
    }

    public enum TagWriterConnectResult
    {
        Success,
        Cancelled,
        TcpConnectionFailed,
        AuthenticationFailed,
        ConnectToDeviceFailed,
        Timeout
    }
}
