/*
 * Lets a caller write helper.ValidateThat(() => Property, parms) and then pick a check. The
 * extension method captures the helper, the property expression and the parameters in a
 * ValidationRule. Each check method then passes them to the helper's generic ValidateThat, with
 * the check type as the type argument, and returns the helper so further rules can be chained.
 */
using System;
using System.Linq.Expressions;

namespace Elronex.AlphaControl.Services.Validation
{
    /// <summary>
    /// The first half of a ValidateThat(() => Property, parms).IsXxx() chain: the check named by
    /// the second call is built from parms and registered for the property.
    /// </summary>
    public class ValidationRule<TProperty>
    {
        private readonly IValidationHelper _helper;
        private readonly Expression<Func<TProperty>> _property;
        private readonly object[] _parms;

        public ValidationRule(IValidationHelper helper, Expression<Func<TProperty>> property, object[] parms)
        {
            _helper = helper;
            _property = property;
            _parms = parms;
        }

        public IValidationHelper IsRequired()
        {
            return _helper.ValidateThat<IsRequired, TProperty>(_property, _parms);
        }

        public IValidationHelper IsStringLength()
        {
            return _helper.ValidateThat<IsStringLength, TProperty>(_property, _parms);
        }

        public IValidationHelper MatchRegularExpression()
        {
            return _helper.ValidateThat<MatchRegularExpression, TProperty>(_property, _parms);
        }
    }

    public static class ValidationRuleExtensions
    {
        /// <summary>
        /// Because of params, a check can be registered with no parameters, and parms is then an
        /// empty array.
        /// </summary>
        public static ValidationRule<TProperty> ValidateThat<TProperty>(this IValidationHelper helper, Expression<Func<TProperty>> property, params object[] parms)
        {
            return new ValidationRule<TProperty>(helper, property, parms);
        }
    }
}
