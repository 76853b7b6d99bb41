/*
 * Base for objects that raise INotifyPropertyChanging and INotifyPropertyChanged around a field
 * assignment, taking the property name from a lambda such as () => Name. SetProperty raises
 * Changing with the old and new values, stores the value through an overridable hook, then raises
 * Changed with both values. The selector-based On overloads raise single events and skip building
 * arguments when no one subscribes. The finalizer drops all handlers.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Elronex.Library {
  /// <summary>
  /// Based on https://github.com/Fody/PropertyChanged.
  /// </summary>
  /// 
  /// <remarks>
  /// A standard implementation of INotifyPropertyChanged that:
  /// * can add extra properties on property changed,
  /// * can use strongly typed property values.
  /// </remarks>
  public class NotifyPropertyChangedBase : INotifyPropertyChanging, INotifyPropertyChanged {
    ~NotifyPropertyChangedBase() {
      ClearPropertyChanged();
    }

    public event PropertyChangingEventHandler PropertyChanging;
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Compares with the static object.Equals, so two nulls count as equal and otherwise the type's
    /// Equals decides. Returns true whenever the values differ.
    /// </summary>
    protected virtual bool SetPropertyIfChanged<TResult, T>(Expression<Func<TResult>> propertySelector, ref T oldValue, T newValue) {
      if (!Equals(oldValue, newValue)) {
        SetProperty(propertySelector, ref oldValue, newValue);
        return true;
      }
      return false;
    }

    protected virtual void SetProperty<TResult, T>(Expression<Func<TResult>> propertySelector, ref T oldValue, T newValue) {
      // If the selector body is not a member access, for example () => GetName(), nothing happens:
      // no events are raised and nothing is assigned.
      var memberSelectorExpression = propertySelector.Body as MemberExpression;
      if (memberSelectorExpression != null) {
        // Kept because oldValue is the caller's field and is overwritten before the Changed event
        // is built.
        T originalValue = oldValue;
        OnPropertyChanging(memberSelectorExpression.Member.Name, oldValue, newValue);
        SetValueOfProperty(out oldValue, newValue);
        OnPropertyChanged(memberSelectorExpression.Member.Name, originalValue, newValue);
      }
    }

    /// <summary>
    /// Override point for how the field is written; it runs between the two events.
    /// </summary>
    protected virtual void SetValueOfProperty<T>(out T oldValue, T newValue) {
      oldValue = newValue;
    }

    protected virtual void OnPropertyChanging<T>(string propertyName, T oldValue, T newValue) {
      OnPropertyChanging(new PropertyChangingExEventArgs<T>(propertyName, oldValue, newValue));
    }

    protected virtual void OnPropertyChanging(PropertyChangingEventArgs args) {
      // Reading the delegate once means an unsubscribe on another thread between the check and the
      // call cannot leave a null to invoke.
      PropertyChangingEventHandler changingEvent = PropertyChanging;
      if (changingEvent != null) {
        changingEvent(this, args);
      }
    }

    protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) {
      PropertyChangedEventHandler changedEvent = PropertyChanged;
      if (changedEvent != null) {
        changedEvent(this, args);
      }
    }

    protected virtual void OnPropertyChanged(string propertyName) {
      OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Carries only the new value (PropertyChangedExEventArgs); the three-argument overload carries
    /// both old and new (PropertyChangedExtEventArgs).
    /// </summary>
    protected virtual void OnPropertyChanged<T>(string propertyName, T newValue) {
      OnPropertyChanged(new PropertyChangedExEventArgs<T>(propertyName, newValue));
    }

    protected virtual void OnPropertyChanged<T>(string propertyName, T oldValue, T newValue) {
      OnPropertyChanged(new PropertyChangedExtEventArgs<T>(propertyName, oldValue, newValue));
    }

    protected virtual void OnPropertyChanging<TResult, T>(Expression<Func<TResult>> propertySelector, T oldValue, T newValue) {
      // Checked before inspecting the expression so nothing is computed when no handler is
      // attached.
      if (PropertyChanging != null) {
        var memberSelectorExpression = propertySelector.Body as MemberExpression;
        if (memberSelectorExpression != null) {
          OnPropertyChanging(memberSelectorExpression.Member.Name, oldValue, newValue);
        }
      }
    }

    protected virtual void OnPropertyChanged<TResult>(Expression<Func<TResult>> propertySelector) {
      if (PropertyChanged != null) {
        var memberSelectorExpression = propertySelector.Body as MemberExpression;
        if (memberSelectorExpression != null) {
          OnPropertyChanged(memberSelectorExpression.Member.Name);
        }
      }
    }

    protected virtual void OnPropertyChanged<TResult, T>(Expression<Func<TResult>> propertySelector, T newValue) {
      if (PropertyChanged != null) {
        var memberSelectorExpression = propertySelector.Body as MemberExpression;
        if (memberSelectorExpression != null) {
          OnPropertyChanged(memberSelectorExpression.Member.Name, newValue);
        }
      }
    }

    protected virtual void OnPropertyChanged<TResult, T>(Expression<Func<TResult>> propertySelector, T oldValue, T newValue) {
      if (PropertyChanged != null) {
        var memberSelectorExpression = propertySelector.Body as MemberExpression;
        if (memberSelectorExpression != null) {
          OnPropertyChanged(memberSelectorExpression.Member.Name, oldValue, newValue);
        }
      }
    }

    protected virtual void ClearPropertyChanged() {
      PropertyChanging = null;
      PropertyChanged = null;
    }

    protected virtual bool HasPropertyChangedHandler {
      get { return PropertyChanged != null; }
    }

    protected virtual bool HasPropertyChangingHandler {
      get { return PropertyChanging != null; }
    }
  }
}
