// Stand-in for Caliburn.Micro 1.x (WPF; not served): the attached property Message.Attach, which calls a view
// model method when an element raises an event: "[Event Click] = [Action Start('Reports')]"; an argument is a
// quoted text or number, $dataContext, $eventArgs or a property of the element ($this.Text).
using System;
using System.Collections.Generic;
using System.Linq;
using Expression = System.Linq.Expressions.Expression;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        public static string GetAttach(DependencyObject d)
        {
            return (string)d.GetValue(AttachProperty);
        }

        public static void SetAttach(DependencyObject d, string value)
        {
            d.SetValue(AttachProperty, value);
        }

        /// <summary>
        /// Only one message of the full "[Event X] = [Action Y(args)]" form is accepted here. The
        /// plain shorthand "Save" and several messages separated by ';', both of which
        /// Caliburn.Micro parses, throw FormatException in this stub.
        /// </summary>
        private static readonly Regex MessagePattern = new Regex(
            @"^\s*\[\s*Event\s+(?<event>\w+)\s*\]\s*=\s*\[\s*Action\s+(?<method>\w+)\s*(?:\((?<args>[^)]*)\))?\s*\]\s*$");

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            var text = e.NewValue as string;
            if (element == null || string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            var match = MessagePattern.Match(text);
            if (!match.Success)
            {
                throw new FormatException(string.Format("Cannot read the message '{0}'.", text));
            }

            var arguments = match.Groups["args"].Success
                ? match.Groups["args"].Value.Split(',').Select(a => a.Trim()).Where(a => a.Length > 0).ToArray()
                : new string[0];

            var action = new ActionMessage(element, match.Groups["method"].Value, arguments);
            action.AttachTo(match.Groups["event"].Value);
        }
    }

    /// <summary>
    /// One message: calls the method on the first DataContext (from the element upwards) that has it; results it
    /// returns run as a coroutine; a bool property "Can&lt;Method&gt;" on that target enables the element.
    /// </summary>
    internal class ActionMessage
    {
        private readonly FrameworkElement _element;
        private readonly string _methodName;
        private readonly string[] _arguments;

        public ActionMessage(FrameworkElement element, string methodName, string[] arguments)
        {
            _element = element;
            _methodName = methodName;
            _arguments = arguments;
        }

        public void AttachTo(string eventName)
        {
            var eventInfo = _element.GetType().GetEvent(eventName);
            if (eventInfo == null)
            {
                throw new ArgumentException(string.Format("{0} has no event {1}.", _element.GetType(), eventName));
            }

            var parameters = eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters()
                .Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var eventArgs = parameters.Length > 0 ? (Expression)Expression.Convert(parameters[parameters.Length - 1], typeof(object)) : Expression.Constant(null);
            var body = Expression.Call(Expression.Constant(this), typeof(ActionMessage).GetMethod(nameof(Invoke)), eventArgs);
            eventInfo.AddEventHandler(_element, Expression.Lambda(eventInfo.EventHandlerType, body, parameters).Compile());

            _element.Loaded += (sender, e) => BindGuard();
            _element.DataContextChanged += (sender, e) => BindGuard();
        }

        private object FindTarget(out MethodInfo method)
        {
            for (DependencyObject current = _element; current != null; current = ParentOf(current))
            {
                var element = current as FrameworkElement;
                var target = element != null ? element.DataContext : null;
                if (target == null)
                {
                    continue;
                }

                method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == _methodName && m.GetParameters().Length == _arguments.Length);
                if (method != null)
                {
                    return target;
                }
            }

            method = null;
            return null;
        }

        private static DependencyObject ParentOf(DependencyObject current)
        {
            var parent = current is Visual || current is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(current) : null;
            if (parent == null)
            {
                parent = LogicalTreeHelper.GetParent(current);
            }

            if (parent == null)
            {
                var element = current as FrameworkElement;
                parent = element != null ? element.TemplatedParent : null;
            }

            return parent;
        }

        private void BindGuard()
        {
            MethodInfo method;
            var target = FindTarget(out method);
            if (target == null || (ConventionManager.HasBinding(_element, UIElement.IsEnabledProperty)
                && !(BindingOperations.GetBinding(_element, UIElement.IsEnabledProperty) is GuardBinding)))
            {
                return;
            }

            // Only a bool property guards the action here, while Caliburn.Micro also accepts a Can
            // method as the guard.
            var guard = target.GetType().GetProperty("Can" + _methodName, BindingFlags.Public | BindingFlags.Instance);
            if (guard != null && guard.PropertyType == typeof(bool))
            {
                BindingOperations.SetBinding(_element, UIElement.IsEnabledProperty,
                    new GuardBinding(guard.Name) { Source = target, Mode = BindingMode.OneWay });
            }
        }

        public void Invoke(object eventArgs)
        {
            MethodInfo method;
            var target = FindTarget(out method);
            if (target == null)
            {
                throw new InvalidOperationException(string.Format("No target found for method {0}.", _methodName));
            }

            var parameters = method.GetParameters();
            var values = new object[_arguments.Length];
            for (var i = 0; i < values.Length; i++)
            {
                values[i] = Coerce(ArgumentValue(_arguments[i], eventArgs), parameters[i].ParameterType);
            }

            ActionInvoker.Run(_element, target, method, values, eventArgs as EventArgs);
        }

        /// <summary>
        /// Unlike Caliburn.Micro, $source, $view and $executionContext are not special values here.
        /// An unquoted name such as SearchText.Text, which the library binds to the element of that
        /// name, comes back as its own text.
        /// </summary>
        private object ArgumentValue(string argument, object eventArgs)
        {
            if (argument.ToLowerInvariant() == "$datacontext")
            {
                return _element.DataContext;
            }

            if (argument.ToLowerInvariant() == "$eventargs")
            {
                return eventArgs;
            }

            if (argument.StartsWith("$this.", StringComparison.OrdinalIgnoreCase))
            {
                return _element.GetType().GetProperty(argument.Substring(6)).GetValue(_element, null);
            }

            if (argument.Length >= 2 && (argument[0] == '\'' || argument[0] == '"') && argument[argument.Length - 1] == argument[0])
            {
                return argument.Substring(1, argument.Length - 2);
            }

            return argument;
        }

        private static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }

            return type.IsEnum ? Enum.Parse(type, (string)value, true) : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        private class GuardBinding : Binding
        {
            public GuardBinding(string path) : base(path)
            {
            }
        }
    }

    internal static class ActionInvoker
    {
        /// <summary>Calls the method; a returned IResult, IEnumerable&lt;IResult&gt; or IEnumerator&lt;IResult&gt; runs as a coroutine.</summary>
        public static void Run(FrameworkElement source, object target, MethodInfo method, object[] arguments, EventArgs eventArgs)
        {
            object returned;
            try
            {
                returned = method.Invoke(target, arguments);
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                return;
            }

            var context = new ActionExecutionContext
            {
                View = ViewModelBinder.FindView(source),
                Target = target,
                Method = method,
                EventArgs = eventArgs
            };

            var results = returned as IEnumerable<IResult>;
            if (results != null)
            {
                Coroutine.BeginExecute(results.GetEnumerator(), context);
                return;
            }

            var routine = returned as IEnumerator<IResult>;
            if (routine != null)
            {
                Coroutine.BeginExecute(routine, context);
                return;
            }

            var result = returned as IResult;
            if (result != null)
            {
                Coroutine.BeginExecute(new List<IResult> { result }.GetEnumerator(), context);
            }
        }
    }
}
