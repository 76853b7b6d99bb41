/*
 * A cloning contract whose Clone returns type T rather than object.
 */
namespace Elronex.Library {
  public interface ICloneable<T> {
    T Clone();
  }
}
