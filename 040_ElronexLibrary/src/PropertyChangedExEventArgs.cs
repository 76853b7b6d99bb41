/*
 * Property-changed event data that also carries the new value; ToString renders it as "Name:
 * [value]".
 */
using System.ComponentModel;

namespace Elronex.Library {
  public class PropertyChangedExEventArgs<T> : PropertyChangedEventArgs {
    public PropertyChangedExEventArgs(string propertyName, T newValue)
      : base(propertyName) {
      NewValue = newValue;
    }

    public T NewValue { get; private set; }

    public override string ToString() {
      return string.Format("{0}: [{1}]", PropertyName, NewValue);
    }
  }
}
