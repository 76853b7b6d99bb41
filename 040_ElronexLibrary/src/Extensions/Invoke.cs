/*
 * Runs an action on a thread-pool thread inside the completion callback of an empty delegate's
 * BeginInvoke; the caller returns at once and gets no handle to wait on.
 */
using System;

namespace Elronex.Library.Extensions
{
    public static class Invoke
    {
        public static void Async(this Action action)
        {
            var asyncAction = new Action(() => { });
            asyncAction.BeginInvoke(a =>
            {
                // EndInvoke completes the empty call before the real action starts.
                asyncAction.EndInvoke(a);
                action();
            }, null);
        }

        public static void Async<T>(this Action<T> action, T param)
        {
            var asyncAction = new Action(() => { });
            asyncAction.BeginInvoke(a =>
            {
                asyncAction.EndInvoke(a);
                action(param);
            }, null);
        }
    }
}
