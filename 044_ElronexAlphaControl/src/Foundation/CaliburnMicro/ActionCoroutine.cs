/*
 * Wraps a delegate as a Caliburn.Micro IResult so it can run as one step of a coroutine. Each
 * constructor stores its delegate in one field. Execute runs that delegate synchronously on the
 * calling thread and raises Completed through DoCompleted, passing any thrown exception as the
 * error. The static Single helpers build a one-step sequence through Actions and return its
 * enumerator, ready to hand to Caliburn.Micro.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{
    public class ActionCoroutine : IResult
    {
        /// <summary>
        /// Each constructor sets only one of the three delegate fields, and the other two stay
        /// null.
        /// </summary>
        protected readonly Action _simpleAction;
        protected readonly Action<ActionExecutionContext> _action;
        protected readonly Func<ActionExecutionContext, bool> _func;

        public ActionCoroutine(Action action)
        {
            _simpleAction = action;
        }

        public ActionCoroutine(Action<ActionExecutionContext> action)
        {
            _action = action;
        }

        public ActionCoroutine(Func<ActionExecutionContext, bool> action)
        {
            _func = action;
        }

        public static IEnumerator<IResult> Single(System.Action action)
        {
            return Actions.Append(action).GetEnumerator();
        }

        public static IEnumerator<IResult> Single(Action<ActionExecutionContext> action)
        {
            return Actions.Append(action).GetEnumerator();
        }

        public static IEnumerator<IResult> Single(Func<ActionExecutionContext, bool> action)
        {
            return Actions.Append(action).GetEnumerator();
        }

        public virtual void Execute(ActionExecutionContext context)
        {
            // Only the Func form sets this. A true return is reported as WasCancelled, and if the
            // delegate throws, the value stays false.
            var result = false;

            try
            {
                if (_action != null)
                {
                    _action(context);
                }
                else if (_func != null)
                {
                    result = _func(context);
                }
                else if (_simpleAction != null)
                {
                    _simpleAction();
                }

                DoCompleted(null, result);
            }
            catch (Exception ex)
            {
                DoCompleted(ex, result);
            }
        }

        public event EventHandler<ResultCompletionEventArgs> Completed;

        protected void DoCompleted(Exception error, bool wasCancelled)
        {
            if (Completed != null)
            {
                Completed(this, new ResultCompletionEventArgs
                                  {
                                      Error = error,
                                      WasCancelled = wasCancelled
                                  });
            }
        }
    }
}
