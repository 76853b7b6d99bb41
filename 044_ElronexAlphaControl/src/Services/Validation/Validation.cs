/*
 * Adapts untyped IValidation.Validate to a typed check by casting the value to T. A value of
 * another type throws InvalidCastException.
 */
namespace Elronex.AlphaControl.Services.Validation
{
    public abstract class Validation<T> : IValidation
    {
        public bool Validate(object value)
        {
            return InternalValidate((T)value);
        }

        public abstract string ValidationMessage { get; }
        protected abstract bool InternalValidate(T value);
    }
}
