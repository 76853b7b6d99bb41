/*
 * Pairs single-value validators, each with a message, with a disposable helper. The helper
 * registers validators per property name and queries errors and validity for one property, by name
 * or by expression, or for all properties.
 */
namespace Elronex.AlphaControl.Services.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    using global::Caliburn.Micro;

    public interface IValidation
    {
        string ValidationMessage { get; }

        bool Validate(object value);
    }

    public interface IValidationHelper : IDisposable
    {
        void RegisterValidation(string propertyName, IValidation validator);

        IEnumerable<string> GetErrors(string propertyName);
        /// <summary>
        /// The expression overloads take a property through a lambda such as () =&gt; Name instead
        /// of a string.
        /// </summary>
        IEnumerable<string> GetErrors<TProperty>(Expression<Func<TProperty>> property);
        IEnumerable<string> GetErrors();

        string GetErrorsAsString(string propertyName);
        string GetErrorsAsString<TProperty>(Expression<Func<TProperty>> property);
        string GetErrorsAsString();

        bool HasErrors { get; }

        bool Validate();
        bool Validate(string propertyName);
        bool Validate<TProperty>(Expression<Func<TProperty>> property);
    }
}
