/*
 * Property-changed event data carrying both values, rendered as "Name: [old] -> [new]". The
 * explicit interface members return the same values as object, for handlers that do not know T.
 */
using System.ComponentModel;

namespace Elronex.Library {
  public class PropertyChangedExtEventArgs<T> : PropertyChangedEventArgs, IPropertyChangedExtEventArgs<T> {
    public PropertyChangedExtEventArgs(string propertyName, T oldValue, T newValue)
      : base(propertyName) {
      OldValue = oldValue;
      NewValue = newValue;
    }

    public T OldValue { get; private set; }
    public T NewValue { get; private set; }

    object IPropertyChangedExtEventArgsBase.OldValue {
      get { return OldValue; }
    }

    object IPropertyChangedExtEventArgsBase.NewValue {
      get { return NewValue; }
    }

    public override string ToString() {
      return string.Format("{0}: [{1}] -> [{2}]", PropertyName, OldValue, NewValue);
    }
  }
}
