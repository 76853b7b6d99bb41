/*
 * Stores the TypeIdentifier passed at construction in a read-only field.
 */
using Elronex.Extensions;

namespace Bootloader.WireTypes
{
  class MessageDeserializer
  {
    private readonly TypeIdentifier typeIdentifier;

    public MessageDeserializer(TypeIdentifier typeIdentifier)
    {
      this.typeIdentifier = typeIdentifier;
    }
  }
}
