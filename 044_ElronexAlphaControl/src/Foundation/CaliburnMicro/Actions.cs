/*
 * Collects IResult steps in the order they are appended and enumerates them for a Caliburn.Micro
 * coroutine. Plain delegates are wrapped in ActionCoroutine before they are stored. The static
 * Append overloads start a new chain. The explicit IActions.Append overloads add to that chain and
 * return the same instance, so calls can be chained: Actions.Append(a).Append(b) yields two steps,
 * a then b.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{

    public class Actions : IActions
    {
        /// <summary>
        /// Duplicates are kept, and insertion order is preserved.
        /// </summary>
        private IList<IResult> _results = new List<IResult>();

        IActions IActions.Append(IResult result)
        {
            _results.Add(result);
            return this;
        }

        IActions IActions.Append(Action action)
        {
            _results.Add(new ActionCoroutine(action));
            return this;
        }

        IActions IActions.Append(Action<ActionExecutionContext> action)
        {
            _results.Add(new ActionCoroutine(action));
            return this;
        }

        IActions IActions.Append(Func<ActionExecutionContext, bool> action)
        {
            _results.Add(new ActionCoroutine(action));
            return this;
        }

        public static IActions Append(IResult result)
        {
            var actions = new Actions();
            ((IActions)actions).Append(result);
            return actions;
        }

        public static IActions Append(Action action)
        {
            var actions = new Actions();
            ((IActions)actions).Append(action);
            return actions;
        }

        public static IActions Append(Action<ActionExecutionContext> action)
        {
            var actions = new Actions();
            ((IActions)actions).Append(action);
            return actions;
        }

        public static IActions Append(Func<ActionExecutionContext, bool> action)
        {
            var actions = new Actions();
            ((IActions)actions).Append(action);
            return actions;
        }

        /// <summary>
        /// Hands out the live list's enumerator, so appending during enumeration invalidates it.
        /// </summary>
        public IEnumerator<IResult> GetEnumerator()
        {
            return _results.GetEnumerator();
        }
    }
}
