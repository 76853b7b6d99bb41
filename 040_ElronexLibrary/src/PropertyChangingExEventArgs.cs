/*
 * Property-changing event data holding the current value and the one about to be stored, raised by
 * NotifyPropertyChangedBase before the field is set.
 */
using System.ComponentModel;

namespace Elronex.Library {
  public class PropertyChangingExEventArgs<T> : PropertyChangingEventArgs {
    public PropertyChangingExEventArgs(string propertyName, T oldValue, T newValue)
      : base(propertyName) {
      OldValue = oldValue;
      NewValue = newValue;
    }

    public T OldValue { get; private set; }
    public T NewValue { get; private set; }

    public override string ToString() {
      return string.Format("{0}: [{1}] -> [{2}]", PropertyName, OldValue, NewValue);
    }
  }
}
