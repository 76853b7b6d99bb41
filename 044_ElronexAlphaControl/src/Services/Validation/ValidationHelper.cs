/*
 * Holds validators per property name for one object and the error messages they produced, and
 * raises ErrorsChanged as messages change. If the object implements INotifyPropertyChanged, every
 * property change re-validates that property automatically; Validate() checks all registered
 * properties on demand. Values are read by reflection through the public getter named by the key,
 * so keys must match property names on the object's runtime type. Dispose detaches from the object
 * and drops handlers; the finalizer calls Dispose too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Services.Validation
{
    public class ValidationHelper<T> : IValidationHelper, IDisposable
    {
        private T _instance;
        /// <summary>
        /// Maps property name to its validators, in registration order.
        /// </summary>
        private readonly Dictionary<string, List<IValidation>> _validators = new Dictionary<string, List<IValidation>>();
        /// <summary>
        /// Maps property name to the messages from the last validation. Lists are emptied rather
        /// than removed, so a key may exist with no errors.
        /// </summary>
        private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public ValidationHelper(T instance)
        {
            _instance = instance;
            // Subscription keeps this helper reachable from the instance until Dispose
            // unsubscribes.
            INotifyPropertyChanged notificator = _instance as INotifyPropertyChanged;
            if (notificator != null)
                notificator.PropertyChanged += OnPropertyChanged;
        }

        public bool HasErrors
        {
            // A key with an emptied list does not count, which is why this checks counts rather
            // than the number of keys.
            get { return _errors.Keys.Any(key => _errors[key].Count > 0); }
        }

        public IEnumerable<string> GetErrors(string propertyName)
        {
            // Returns null, not an empty sequence, when a property has no errors; the
            // GetErrorsAsString methods rely on that null check.
            if (_errors.ContainsKey(propertyName) && _errors[propertyName].Count > 0)
            {
                return _errors[propertyName];
            }
            return null;
        }

        public IEnumerable<string> GetErrors<TProperty>(Expression<Func<TProperty>> property)
        {
            return GetErrors(GetPropertyName(property));
        }

        public IEnumerable<string> GetErrors()
        {
            if (!HasErrors)
                return null;
            // Sorting by key gives a stable order: messages for "Age" come before "Name", and
            // within each property they keep their validator order.
            return _errors.OrderBy(pair => pair.Key).SelectMany(pair => pair.Value);
        }

        public string GetErrorsAsString(string propertyName)
        {
            var errors = GetErrors(propertyName);
            if (errors != null)
                return string.Join(Environment.NewLine, errors);
            return null;
        }

        public string GetErrorsAsString<TProperty>(Expression<Func<TProperty>> property)
        {
            var errors = GetErrors(property);
            if (errors != null)
                return string.Join(Environment.NewLine, errors);
            return null;
        }

        public string GetErrorsAsString()
        {
            var errors = GetErrors();
            if (errors != null)
                return string.Join(Environment.NewLine, errors);
            return null;
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            INotifyPropertyChanged notificator = _instance as INotifyPropertyChanged;
            if (notificator != null)
                notificator.PropertyChanged -= OnPropertyChanged;

            // Clearing the event drops every subscriber, and resetting _instance releases the
            // validated object; the _disposed flag makes repeated calls do nothing.
            ErrorsChanged = null;
            _instance = default(T);

            _disposed = true;
        }

        ~ValidationHelper()
        {
            // Runs on the finalizer thread if Dispose was never called; it only unsubscribes and
            // clears fields.
            this.Dispose();
        }
        private bool _disposed = false;
        /// <summary>
        /// Returns true when errors exist, as the per-property Validate does for its property.
        /// </summary>
        public bool Validate()
        {
            // Runs every registered property, so all error lists are refreshed before HasErrors is
            // read.
            foreach (string key in _validators.Keys)
            {
                Validate(key);
            }
            return HasErrors;
        }

        /// <summary>
        /// Properties with no registered validators report false (no errors) without reading the value.
        /// </summary>
        public bool Validate(string propertyName)
        {
            if (!_validators.ContainsKey(propertyName))
                return false;

            // The value is read before old errors are cleared, so a getter that throws leaves the
            // previous errors in place. The name must match a public instance property with a
            // getter, or GetProperty returns null and the chain throws.
            object value = _instance.GetType()
                .GetProperty(propertyName)
                .GetGetMethod()
                .Invoke(_instance, null);

            // Clearing raises ErrorsChanged even when the property had no errors before.
            ClearErrors(propertyName);
            // Every validator runs, even after one fails, and ToList finishes all checks before
            // any message is recorded. Each failure adds its own message and raises ErrorsChanged
            // once, so two failing validators give two messages and two events after the one from
            // clearing.
            _validators[propertyName]
                .Where(validator => !validator.Validate(value))
                .ToList()
                .ForEach(validator => SetError(propertyName, validator.ValidationMessage));

            return GetErrors(propertyName) != null;
        }


        public bool Validate<TProperty>(Expression<Func<TProperty>> property)
        {
            return Validate(GetPropertyName(property));
        }

        public void RegisterValidation(string propertyName, IValidation validator)
        {
            // Lists are created on first registration per name; registering the same validator
            // twice makes it run and report twice.
            if (!_validators.ContainsKey(propertyName))
            {
                _validators.Add(propertyName, new List<IValidation>());
            }
            _validators[propertyName].Add(validator);
        }

        /// <summary>
        /// A PropertyChanged with an empty or null name is not treated as "all properties". Nothing
        /// is validated for an empty or null name.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == null)
                return;
            Validate(e.PropertyName);
        }

        private void ClearErrors(string propertyName)
        {
            if (_errors.ContainsKey(propertyName))
            {
                _errors[propertyName].Clear();
            }
            RaiseErrorChange(propertyName);
        }

        private void SetError(string propertyName, string message)
        {
            if (!_errors.ContainsKey(propertyName))
            {
                _errors.Add(propertyName, new List<string>());
            }

            _errors[propertyName].Add(message);
            // Raised per added message, so listeners may see several notifications for one
            // Validate call.
            RaiseErrorChange(propertyName);
        }

        private void RaiseErrorChange(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        private static string GetPropertyName<TProperty>(Expression<Func<TProperty>> property)
        {
            var lambda = (LambdaExpression)property;

            MemberExpression memberExpression;

            if (lambda.Body is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)lambda.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
                memberExpression = (MemberExpression)lambda.Body;

            return memberExpression.Member.Name;
        }
    }


    /// <summary>
    /// Carries the name of the property whose error list changed.
    /// </summary>
    public sealed class DataErrorsChangedEventArgs : EventArgs
    {
        public DataErrorsChangedEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }
        public string PropertyName { get; private set; }
    }
}
