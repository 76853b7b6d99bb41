/*
 * Old and new values typed as T, hiding the base's object-typed ones.
 */
namespace Elronex.Library {
  public interface IPropertyChangedExtEventArgs<T> : IPropertyChangedExtEventArgsBase {
    new T OldValue { get; }
    new T NewValue { get; }
  }
}
