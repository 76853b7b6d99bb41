/*
 * Runs an action on a dispatcher's thread: directly when the caller is already there, otherwise
 * through a blocking Invoke at the given priority.
 */
using System;
using System.Threading;
using System.Windows.Threading;

namespace Elronex.Library.Extensions
{
    public static class DispatcherExtension
    {
        public static void InvokeIfRequired(this Dispatcher disp, Action doIt, DispatcherPriority priority)
        {
            if (disp.Thread != Thread.CurrentThread)
            {
                disp.Invoke(priority, doIt);
            }
            else
            {
                doIt();
            }
        }
    }
}
