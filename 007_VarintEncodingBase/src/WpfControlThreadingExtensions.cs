using System;
using System.Windows.Threading;

namespace VarintEncodingBase
{
    public static class WpfControlThreadingExtensions
    {
        /// <summary>
        ///     Invokes an action if the <see cref="Dispatcher" /> is required.
        /// </summary>
        /// <param name="disp">The dispatcher for the target thread.</param>
        /// <param name="dotIt">The code to execute against the dispatcher.</param>
        /// <param name="priority">The priority used when the call is marshalled to the dispatcher.</param>
        public static void InvokeIfRequired(this Dispatcher disp, Action dotIt, DispatcherPriority priority)
        {
            if (!disp.CheckAccess())
                disp.Invoke(priority, dotIt);
            else
                dotIt();
        }
    }
}
