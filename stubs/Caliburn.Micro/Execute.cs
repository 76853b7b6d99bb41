// Stand-in for Caliburn.Micro 1.x (WPF; not served): Execute, running work on the UI thread.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    /// <summary>
    /// Runs work on the dispatcher the bootstrapper took at start; before that (or without a UI, e.g. in tests)
    /// the work runs at once on the calling thread.
    /// </summary>
    public static class Execute
    {
        private static Dispatcher _dispatcher;

        /// <summary>Takes the dispatcher of the calling (UI) thread; the bootstrapper calls it at start.</summary>
        public static void InitializeWithDispatcher()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        /// <summary>Runs the action on the UI thread and waits for it (at once when already there).</summary>
        public static void OnUIThread(this System.Action action)
        {
            if (_dispatcher == null)
            {
                action();
                return;
            }

            InvokeOnDispatcher(action);
        }

        /// <summary>Queues the action on the UI thread without waiting.</summary>
        public static void BeginOnUIThread(this System.Action action)
        {
            if (_dispatcher == null)
            {
                action();
                return;
            }

            BeginInvokeOnDispatcher(action);
        }

        /// <summary>Queues the action on the UI thread; the task ends when it has run.</summary>
        public static Task OnUIThreadAsync(this System.Action action)
        {
            if (_dispatcher == null)
            {
                try
                {
                    action();
                    return Task.FromResult(true);
                }
                catch (Exception ex)
                {
                    var failed = new TaskCompletionSource<bool>();
                    failed.SetException(ex);
                    return failed.Task;
                }
            }

            return InvokeAsyncOnDispatcher(action);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InvokeOnDispatcher(System.Action action)
        {
            if (_dispatcher.CheckAccess() || _dispatcher.HasShutdownFinished)
            {
                action();
            }
            else
            {
                _dispatcher.Invoke(action);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BeginInvokeOnDispatcher(System.Action action)
        {
            if (_dispatcher.HasShutdownFinished)
            {
                action();
            }
            else
            {
                _dispatcher.BeginInvoke(action);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Task InvokeAsyncOnDispatcher(System.Action action)
        {
            return _dispatcher.InvokeAsync(action).Task;
        }
    }
}
