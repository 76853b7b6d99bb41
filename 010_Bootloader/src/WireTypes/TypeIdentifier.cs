/*
 * Maps a command to the struct type of its expected reply. WakeTarget expects TargetVersion,
 * RequestApplicationVersion expects ApplicationVersion, CheckImage expects CheckCode, and erase,
 * write and end expect ReplyCode. Unknown commands throw ArgumentException.
 */
using System;

namespace Bootloader.WireTypes
{
  public class TypeIdentifier
  {
    public Type Identify(Commands typeCode)
    {
      Type type = null;

      switch (typeCode)
      {
        case Commands.WakeTarget:
          type = typeof(TargetVersion);
          break;

        case Commands.RequestApplicationVersion:
          type = typeof(ApplicationVersion);
          break;

        case Commands.EraseImage:
          type = typeof(ReplyCode);
          break;

        case Commands.WriteToProgramAddress:
          type = typeof(ReplyCode);
          break;

        case Commands.CheckImage:
          type = typeof(CheckCode);
          break;

        case Commands.BootloadEnd:
          type = typeof(ReplyCode);
          break;

        // Reached only by casting a value outside the enum to Commands, such as (Commands)0x20.
        default:
          throw new ArgumentException("Invalid typeCode");
      }

      return type;
    }

    public Type Identify(byte commandByte)
    {
      // Commands is byte-backed, so the raw byte can be tested directly: 0x15 yields CheckCode,
      // while 0x10 throws before any cast.
      if (Enum.IsDefined(typeof(Commands), commandByte))
      {
        return Identify((Commands)commandByte);
      }

      throw new ArgumentException("Invalid typeCode");
    }
  }
}
