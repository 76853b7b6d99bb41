/*
 * Fluent registration helpers for IValidationHelper. WithValidations wraps an object in a
 * ValidationHelper, and each ValidateThat or AndThat call registers one validator under a property
 * name and returns the same helper for chaining. Validators can be given as instances or as a type
 * plus constructor arguments. The name can be a string or come from a lambda such as () => Name.
 * AndThat only forwards to ValidateThat, and ValidateWithCallback registers a WithCallback
 * wrapper.
 */
using System;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Services.Validation
{
    public static class ValidationExtensions
    {
        public static IValidationHelper WithValidations<T>(this T instance)
        {
            return new ValidationHelper<T>(instance);
        }

        public static IValidationHelper ValidateThat<TValidator, TProperty>(this IValidationHelper helper, Expression<Func<TProperty>> property, params object[] parms) where TValidator : IValidation
        {
            return ValidateThat<TValidator>(helper, GetPropertyName(property), parms);
        }

        public static IValidationHelper ValidateThat<TValidator>(this IValidationHelper helper, string propertyName, params object[] parms) where TValidator : IValidation
        {
            // Activator picks the constructor matching parms:
            // ValidateThat<IsIntegerInRange>("Age", 0, 120) builds new IsIntegerInRange(0, 120).
            // If no constructor fits the argument types, a MissingMethodException is thrown at
            // registration time.
            var validator = (TValidator)Activator.CreateInstance(typeof(TValidator), parms);
            return helper.ValidateThat(validator, propertyName);
        }

        public static IValidationHelper ValidateThat<TProperty>(this IValidationHelper helper, IValidation validator, Expression<Func<TProperty>> property)
        {
            return helper.ValidateThat(validator, GetPropertyName(property));
        }

        public static IValidationHelper ValidateThat(this IValidationHelper helper, IValidation validator, string propertyName)
        {
            // Registration appends to the list for that name, so several validators on one
            // property all run, in registration order.
            helper.RegisterValidation(propertyName, validator);
            return helper;
        }

        public static IValidationHelper AndThat<TValidator, TProperty>(this IValidationHelper helper, Expression<Func<TProperty>> property, params object[] parms) where TValidator : IValidation
        {
            return AndThat<TValidator>(helper, GetPropertyName(property), parms);
        }

        public static IValidationHelper AndThat<TValidator>(this IValidationHelper helper, string propertyName, params object[] parms) where TValidator : IValidation
        {
            return ValidateThat<TValidator>(helper, propertyName, parms);
        }

        public static IValidationHelper AndThat<TProperty>(this IValidationHelper helper, IValidation validator, Expression<Func<TProperty>> property)
        {
            return helper.ValidateThat<TProperty>(validator, property);
        }

        public static IValidationHelper AndThat(this IValidationHelper helper, IValidation validator, string propertyName)
        {
            return helper.ValidateThat(validator, propertyName);
        }

        public static IValidationHelper ValidateWithCallback<TProperty>(this IValidationHelper helper, Expression<Func<TProperty>> property, Func<TProperty, string> callback)
        {
            return ValidateWithCallback(helper, GetPropertyName(property), callback);
        }

        public static IValidationHelper ValidateWithCallback<TProperty>(this IValidationHelper helper, string propertyName, Func<TProperty, string> callback)
        {
            // The callback's return value is the error text, and null or whitespace means valid.
            helper.RegisterValidation(propertyName, new WithCallback<TProperty>(callback));
            return helper;
        }

        private static string GetPropertyName<TProperty>(Expression<Func<TProperty>> property)
        {
            var lambda = (LambdaExpression)property;

            MemberExpression memberExpression;

            // When a value-type property is captured as a lambda returning object, the compiler
            // wraps the member access in a Convert node; unwrapping it yields the
            // MemberExpression. A body that is not a member access throws InvalidCastException.
            if (lambda.Body is UnaryExpression)
            {
                var unaryExpression = (UnaryExpression)lambda.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
                memberExpression = (MemberExpression)lambda.Body;

            // Only the last member name is kept: () => Foo.Bar gives "Bar".
            return memberExpression.Member.Name;
        }
    }
}
