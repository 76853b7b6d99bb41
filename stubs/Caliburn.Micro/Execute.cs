// Stand-in for Caliburn.Micro 1.x (WPF; not served): Execute, running work on the UI thread.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public static class Execute
    {
        private static Dispatcher _dispatcher;

        /// <summary>Takes the dispatcher of the calling (UI) thread; the bootstrapper calls it at start.</summary>
        public static void InitializeWithDispatcher()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        private static Dispatcher UiDispatcher
        {
            get
            {
                if (_dispatcher != null)
                {
                    return _dispatcher;
                }

                var application = System.Windows.Application.Current;
                return application != null ? application.Dispatcher : null;
            }
        }

        private static bool RunsInline
        {
            get
            {
                var dispatcher = UiDispatcher;
                return dispatcher == null || dispatcher.CheckAccess() || dispatcher.HasShutdownFinished;
            }
        }

        /// <summary>Runs the action on the UI thread and waits for it (inline when already there or without UI).</summary>
        public static void OnUIThread(this System.Action action)
        {
            if (RunsInline)
            {
                action();
            }
            else
            {
                UiDispatcher.Invoke(action);
            }
        }

        /// <summary>Queues the action on the UI thread without waiting (inline without UI).</summary>
        public static void BeginOnUIThread(this System.Action action)
        {
            var dispatcher = UiDispatcher;
            if (dispatcher == null || dispatcher.HasShutdownFinished)
            {
                action();
            }
            else
            {
                dispatcher.BeginInvoke(action);
            }
        }

        /// <summary>Queues the action on the UI thread; the task ends when it has run.</summary>
        public static Task OnUIThreadAsync(this System.Action action)
        {
            var dispatcher = UiDispatcher;
            if (dispatcher == null || dispatcher.HasShutdownFinished)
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

            return dispatcher.InvokeAsync(action).Task;
        }
    }
}
