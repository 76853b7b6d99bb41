// Stand-in for Caliburn.Micro 1.x (WPF; not served): results (IResult) and coroutines, sequences of results run
// one after another, each started when the one before it completed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IResult
    {
        void Execute(ActionExecutionContext context);

        event EventHandler<ResultCompletionEventArgs> Completed;
    }

    public class ResultCompletionEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public bool WasCancelled { get; set; }
    }

    /// <summary>What a result runs in: the view (and the event, target and method) it was started from.</summary>
    public class ActionExecutionContext
    {
        public DependencyObject View { get; set; }

        public object Target { get; set; }

        public EventArgs EventArgs { get; set; }

        public System.Reflection.MethodInfo Method { get; set; }
    }

    public static class Coroutine
    {
        /// <summary>
        /// Runs the results in order. The callback gets the outcome: the error of a failed result, WasCancelled
        /// when a result was cancelled (the rest are then skipped), else a plain completion.
        /// </summary>
        public static void BeginExecute(IEnumerator<IResult> coroutine, ActionExecutionContext context = null,
            EventHandler<ResultCompletionEventArgs> callback = null)
        {
            new SequentialRun(coroutine, context ?? new ActionExecutionContext(), callback).Next(null, new ResultCompletionEventArgs());
        }

        /// <summary>As BeginExecute; the task ends when the sequence ended (faulted on error, cancelled when cancelled).</summary>
        public static Task ExecuteAsync(IEnumerator<IResult> coroutine, ActionExecutionContext context = null)
        {
            var completion = new TaskCompletionSource<bool>();
            BeginExecute(coroutine, context, (sender, e) => Complete(completion, e));
            return completion.Task;
        }

        internal static void Complete(TaskCompletionSource<bool> completion, ResultCompletionEventArgs e)
        {
            if (e.Error != null)
            {
                completion.TrySetException(e.Error);
            }
            else if (e.WasCancelled)
            {
                completion.TrySetCanceled();
            }
            else
            {
                completion.TrySetResult(true);
            }
        }

        private class SequentialRun
        {
            private readonly IEnumerator<IResult> _enumerator;
            private readonly ActionExecutionContext _context;
            private readonly EventHandler<ResultCompletionEventArgs> _callback;

            public SequentialRun(IEnumerator<IResult> enumerator, ActionExecutionContext context,
                EventHandler<ResultCompletionEventArgs> callback)
            {
                _enumerator = enumerator;
                _context = context;
                _callback = callback;
            }

            public void Next(object sender, ResultCompletionEventArgs args)
            {
                var previous = sender as IResult;
                if (previous != null)
                {
                    previous.Completed -= Next;
                }

                if (args.Error != null || args.WasCancelled)
                {
                    End(args);
                    return;
                }

                IResult next;
                try
                {
                    if (!_enumerator.MoveNext())
                    {
                        End(new ResultCompletionEventArgs());
                        return;
                    }

                    next = _enumerator.Current;
                }
                catch (Exception ex)
                {
                    End(new ResultCompletionEventArgs { Error = ex });
                    return;
                }

                next.Completed += Next;
                try
                {
                    next.Execute(_context);
                }
                catch (Exception ex)
                {
                    Next(next, new ResultCompletionEventArgs { Error = ex });
                }
            }

            private void End(ResultCompletionEventArgs args)
            {
                _enumerator.Dispose();
                if (_callback != null)
                {
                    _callback(this, args);
                }
            }
        }
    }

    public static class ResultExtensions
    {
        /// <summary>Runs one result; the task ends when it completed (faulted on error, cancelled when cancelled).</summary>
        public static Task ExecuteAsync(this IResult result, ActionExecutionContext context = null)
        {
            var completion = new TaskCompletionSource<bool>();
            EventHandler<ResultCompletionEventArgs> onCompleted = null;
            onCompleted = (sender, e) =>
            {
                result.Completed -= onCompleted;
                Coroutine.Complete(completion, e);
            };
            result.Completed += onCompleted;
            result.Execute(context ?? new ActionExecutionContext());
            return completion.Task;
        }
    }
}
