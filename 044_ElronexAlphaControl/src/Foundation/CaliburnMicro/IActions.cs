/*
 * Builds a chain of Caliburn.Micro steps. Each Append overload returns IActions, so calls can be
 * chained, and GetEnumerator yields the collected IResult items.
 */
namespace Elronex.AlphaControl.Foundation.CaliburnMicro
{
    using System;
    using System.Collections.Generic;

    using global::Caliburn.Micro;

    public interface IActions
    {
        IActions Append(IResult result);

        IActions Append(Action action);

        IActions Append(Action<ActionExecutionContext> action);

        IActions Append(Func<ActionExecutionContext, bool> action);

        IEnumerator<IResult> GetEnumerator();
    }
}
