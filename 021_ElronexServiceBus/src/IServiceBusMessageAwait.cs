/*
 * Fluent step that waits up to a timeout for a typed response, optionally only from an expected
 * sender matched by a comparer the caller supplies. The result goes either to a callback or to a
 * blocking wait.
 */
using System;

namespace Elronex.ServiceBus
{
    public interface IServiceBusMessageAwait
    {
        IServiceBusMessageAwaitAction<TResponse> Await<TResponse>(TimeSpan timeout) where TResponse : class;

        IServiceBusMessageAwaitAction<TResponse> AwaitFrom<TResponse>(TimeSpan timeout, string expectedFrom, Func<string, string, bool> comparer) where TResponse : class;
    }

    public interface IServiceBusMessageAwaitAction<TResponse> where TResponse : class
    {
        IServiceBusMessage ExecuteAsync(Action<IMessageArgs, TResponse> action);

        IServiceBusMessage Blocking(out BlockingWaitResult<TResponse> result);
    }
}
