/*
 * Runs the wrapped delegate off the calling thread instead of inline, reusing the inherited fields
 * and Completed event. Execute starts the delegate with BeginInvoke and returns at once. The
 * callback then calls EndInvoke, which rethrows any exception from the delegate, and raises
 * Completed from that background thread. Handlers therefore must not touch UI objects directly.
 */
using System;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{
    public class AsyncActionCoroutine : ActionCoroutine
    {
        public AsyncActionCoroutine(Action action) : base(action)
        {
        }

        public AsyncActionCoroutine(Action<ActionExecutionContext> action) : base(action)
        {
        }

        public AsyncActionCoroutine(Func<ActionExecutionContext, bool> action) : base(action)
        {
        }

        public override void Execute(ActionExecutionContext context)
        {
            // The order matches the base class: context action, then Func, then parameterless
            // action. Each return keeps a second delegate from starting.
            if (_action != null)
            {
                _action.BeginInvoke(context, ar =>
                {
                    try
                    {
                        _action.EndInvoke(ar);

                        DoCompleted(null, false);
                    }
                    catch (Exception ex)
                    {
                        DoCompleted(ex, false);
                    }
                }, null);

                return;
            }

            if (_func != null)
            {
                _func.BeginInvoke(context, ar =>
                {
                    var result = false;

                    try
                    {
                        // Only this form can report cancellation: the Func's result becomes
                        // WasCancelled, while a throw leaves it false.
                        result = _func.EndInvoke(ar);
                        DoCompleted(null, result);
                    }
                    catch (Exception ex)
                    {
                        DoCompleted(ex, result);
                    }
                }, null);

                return;
            }

            if (_simpleAction != null)
            {
                _simpleAction.BeginInvoke(ar =>
                {
                    try
                    {
                        _simpleAction.EndInvoke(ar);
                        DoCompleted(null, false);
                    }
                    catch (Exception ex)
                    {
                        DoCompleted(ex, false);
                    }
                }, null);
            }
        }
    }
}
