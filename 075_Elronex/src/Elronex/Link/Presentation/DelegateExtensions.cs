using System;
using System.Threading;

namespace Elronex.Link.Presentation
{
    public static class DelegateExtensions
    {
        /// <summary>
        /// Runs the delegate on a pool thread and does not wait for it; an exception it throws is
        /// written to the trace log.
        /// </summary>
        public static void FireAndForget(this Delegate action, params object[] args)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    action.DynamicInvoke(args);
                }
                catch (Exception exception)
                {
                    global::Elronex.Trace.Logger.WriteLine(exception.Message);
                }
            });
        }
    }
}
