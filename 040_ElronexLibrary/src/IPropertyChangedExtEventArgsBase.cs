/*
 * Old and new values typed as object; the generic interface narrows them to T.
 */
namespace Elronex.Library {
  public interface IPropertyChangedExtEventArgsBase {
    object OldValue { get; }
    object NewValue { get; }
  }
}
