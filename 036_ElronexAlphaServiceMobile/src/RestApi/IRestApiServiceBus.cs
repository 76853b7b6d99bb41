/*
 * A disposable service bus for the REST API whose connection can be invalidated.
 */
using System;
using Elronex.ServiceBus;

namespace Elronex.AlphaService.Mobile.RestApi
{
    public interface IRestApiServiceBus : IServiceBus, IMessageQueueSubscriber, IDisposable
    {
        void Invalidate();
    }
}
