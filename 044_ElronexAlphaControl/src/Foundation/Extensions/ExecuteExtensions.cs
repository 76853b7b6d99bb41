using System;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Foundation.Extensions
{
    public static class ExecuteExtensions
    {
        /// <summary>
        /// Queues the action on the UI thread and returns at once (runs it directly where there is no
        /// UI dispatcher).
        /// </summary>
        public static void AsyncOnUIThread(Action action)
        {
            action.BeginOnUIThread();
        }
    }
}
