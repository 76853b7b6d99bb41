/*
 * Declares an internal class with no members in WireTypes.
 */
using Elronex.NetworkProtocols;
using Bootloader.Translator;

namespace Bootloader.WireTypes
{
  class MessageCarrier
  {
  }
}
