/*
 * Declares Translate, which turns raw wire bytes into an object.
 */
using Bootloader.WireTypes;

namespace Bootloader.Translator
{
  public interface ITranslator
  {
    object Translate(byte[] wireData);
  }
}
