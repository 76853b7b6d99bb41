/*
 * Wraps the dialog and focus routines that view models run, so each can be started on its own or
 * inside a Caliburn.Micro coroutine. CoRoutineFactory builds each routine and passes it to
 * ICoRoutineResultFactory, which pairs it with a view in a CoRoutineResult. Dialog routines get a
 * null view, and focus routines get the view passed in. Execute runs the routine as a one-step
 * coroutine with that view in its context. ExecuteAsync hands the routine back for the caller to
 * yield, optionally wrapped so that a callback sees its result first.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.Coroutines
{
    /// <summary>
    /// A routine ready to run: at once (Execute) or as a step of a coroutine (ExecuteAsync).
    /// </summary>
    public interface ICoRoutineResult
    {
        void Execute();

        void Execute(Action<ResultCompletionEventArgs> callback);

        IResult ExecuteAsync();

        IResult ExecuteAsync(Action<ResultCompletionEventArgs> callback);
    }

    public interface ICoRoutineResultFactory
    {
        ICoRoutineResult Create(IResult coRoutine, DependencyObject view);
    }

    /// <summary>
    /// Makes the dialog and focus routines the view models run.
    /// </summary>
    public interface ICoRoutineFactory
    {
        ICoRoutineResult ErrorDialog(string message);

        ICoRoutineResult ErrorDialog(string header, string message);

        ICoRoutineResult InfoDialog(string message);

        ICoRoutineResult ConfirmationDialog(string header, string text);
        ICoRoutineResult ConfirmationDialog(string header, string text, ViewModels.Dialogs.ConfirmationDialogIcon icon);

        ICoRoutineResult SetFocus(string controlName, DependencyObject view);

        ICoRoutineResult SetFocus<TProperty>(Expression<Func<TProperty>> property, DependencyObject view);
    }

    public class CoRoutineResult : ICoRoutineResult
    {
        /// <summary>
        /// Internal, so other code in the same assembly can reach the wrapped routine.
        /// </summary>
        internal readonly IResult _coRoutine;
        private readonly DependencyObject _view;

        public CoRoutineResult(IResult coRoutine, DependencyObject view)
        {
            _coRoutine = coRoutine;
            _view = view;
        }

        public void Execute()
        {
            Execute(null);
        }

        public void Execute(Action<ResultCompletionEventArgs> callback)
        {
            // A one-item list enumerator makes BeginExecute run just this routine; a null callback
            // passes no completion handler at all.
            Coroutine.BeginExecute(
                new List<IResult> { _coRoutine }.GetEnumerator(),
                new ActionExecutionContext { View = _view },
                callback == null ? null : new EventHandler<ResultCompletionEventArgs>((sender, args) => callback(args)));
        }

        /// <summary>
        /// Returns the routine itself without the stored view, so the enclosing coroutine supplies
        /// its own context.
        /// </summary>
        public IResult ExecuteAsync()
        {
            return _coRoutine;
        }

        public IResult ExecuteAsync(Action<ResultCompletionEventArgs> callback)
        {
            return new CallbackRoutine(_coRoutine, callback);
        }

        /// <summary>
        /// Runs the routine as a coroutine step and hands its result to the callback before the
        /// coroutine goes on.
        /// </summary>
        private class CallbackRoutine : RoutineBase
        {
            private readonly IResult _inner;
            private readonly Action<ResultCompletionEventArgs> _callback;

            public CallbackRoutine(IResult inner, Action<ResultCompletionEventArgs> callback)
            {
                _inner = inner;
                _callback = callback;
            }

            public override void Execute(ActionExecutionContext context)
            {
                // Declared as null first because a lambda can't refer to the variable it
                // initialises, and the handler needs itself in order to unsubscribe.
                EventHandler<ResultCompletionEventArgs> completed = null;
                completed = (sender, args) =>
                {
                    // Unsubscribing first keeps a later run of the same inner routine from firing
                    // this handler again.
                    _inner.Completed -= completed;
                    if (_callback != null)
                    {
                        _callback(args);
                    }

                    // The inner args are passed on unchanged, so a cancel or an error from the
                    // inner routine reaches the enclosing coroutine.
                    RaiseCompletedEvent(args);
                };
                // Subscribed before Execute so that a routine which completes inside its own
                // Execute is still caught.
                _inner.Completed += completed;
                _inner.Execute(context);
            }
        }
    }

    public class CoRoutineResultFactory : ICoRoutineResultFactory
    {
        public ICoRoutineResult Create(IResult coRoutine, DependencyObject view)
        {
            return new CoRoutineResult(coRoutine, view);
        }
    }

    public class CoRoutineFactory : ICoRoutineFactory
    {
        private readonly ICoRoutineResultFactory _resultFactory;

        public CoRoutineFactory(ICoRoutineResultFactory resultFactory)
        {
            _resultFactory = resultFactory;
        }

        public ICoRoutineResult ErrorDialog(string message)
        {
            return _resultFactory.Create(new MessengerErrorRoutine(message), null);
        }

        public ICoRoutineResult ErrorDialog(string header, string message)
        {
            return _resultFactory.Create(new MessengerErrorRoutine(header, message), null);
        }

        public ICoRoutineResult InfoDialog(string message)
        {
            return _resultFactory.Create(new MessengerInfoRoutine(message), null);
        }

        public ICoRoutineResult ConfirmationDialog(string header, string text)
        {
            return _resultFactory.Create(new MessengerConfirmationRoutine(header, text), null);
        }

        public ICoRoutineResult ConfirmationDialog(string header, string text, ViewModels.Dialogs.ConfirmationDialogIcon icon)
        {
            // Icon is set after construction, so the two-argument overload leaves Icon as the
            // routine sets it.
            return _resultFactory.Create(new MessengerConfirmationRoutine(header, text) { Icon = icon }, null);
        }

        public ICoRoutineResult SetFocus(string controlName, DependencyObject view)
        {
            // Focus routines keep the view, which reaches them through the ActionExecutionContext
            // when they run through Execute.
            return _resultFactory.Create(SetFocusRoutine.ByName(controlName), view);
        }

        public ICoRoutineResult SetFocus<TProperty>(Expression<Func<TProperty>> property, DependencyObject view)
        {
            return _resultFactory.Create(SetFocusRoutine.ByProperty(property), view);
        }
    }
}
