/*
 * Base for single-step dialog routines run as Caliburn.Micro results. Subclasses implement Execute
 * and signal the end through RaiseCompletedEvent. The parameterless overload sends default args,
 * so WasCancelled is false unless a subclass passes its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.Coroutines
{
    public abstract class RoutineBase : IResult
    {
        public abstract void Execute(ActionExecutionContext context);

        public event EventHandler<ResultCompletionEventArgs> Completed;

        /// <summary>
        /// Wraps the routine in a one-element sequence, so it can be used wherever an enumeration
        /// of results is expected.
        /// </summary>
        public IEnumerator<IResult> GetEnumerator()
        {
            return new List<IResult> {this}.GetEnumerator();
        }

        protected virtual void RaiseCompletedEvent()
        {
            RaiseCompletedEvent(new ResultCompletionEventArgs());
        }

        protected virtual void RaiseCompletedEvent(ResultCompletionEventArgs args)
        {
            // With no subscriber, completion is silently dropped.
            if (Completed != null)
            {
                Completed(this, args);
            }
        }
    }
}
